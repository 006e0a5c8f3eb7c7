// Stand-in for the Ferr2D terrain tool's edge direction.
public enum Ferr2DT_TerrainDirection
{
    Top
}
