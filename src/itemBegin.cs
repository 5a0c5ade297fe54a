/*
 * Declares the lighter color types and the map_level struct of per-cell grid data.
 */
using UnityEngine;

public enum lighterType { nomal, red , yellow , green };
public struct map_level
{
    public int col;
    public int row;
    public int type;
    public int angle;
    public int startOne;
};
