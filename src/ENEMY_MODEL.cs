/// <summary>
/// Enemy models: four variants each of skeleton, ogre and dark knight, numbered zero to eleven.
/// </summary>
public enum ENEMY_MODEL
{
    SKELETON_1,
    SKELETON_2,
    SKELETON_3,
    SKELETON_4,
    OGRE_1,
    OGRE_2,
    OGRE_3,
    OGRE_4,
    DARK_KNIGHT_1,
    DARK_KNIGHT_2,
    DARK_KNIGHT_3,
    DARK_KNIGHT_4
}
