// Stand-in for CodeStage Anti-Cheat's obscured types: holds the plain value, with no encoding.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        /// <summary>
        /// The library's ObscuredInt keeps only an encrypted form of its value in memory; this stub
        /// does not.
        /// </summary>
        readonly int value;
        ObscuredInt(int value) { this.value = value; }
        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.value; }
        public static ObscuredInt operator ++(ObscuredInt i) { return i.value + 1; }
        public static ObscuredInt operator --(ObscuredInt i) { return i.value - 1; }
        public override string ToString() { return value.ToString(); }
    }

    public struct ObscuredBool
    {
        readonly bool value;
        ObscuredBool(bool value) { this.value = value; }
        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.value; }
        public override string ToString() { return value.ToString(); }
    }
}
