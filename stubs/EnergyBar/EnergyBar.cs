// Stand-in for the Energy Bar Toolkit's bar: holds its values; the renderer that would draw it is
// not rebuilt.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    public int valueMin;
    public int valueMax = 100;
    public int valueCurrent;
}
