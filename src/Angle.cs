/// <summary>
/// Direction enums: eight grid directions for Angle, four compass points for Compass.
/// </summary>
internal enum Angle
{
    None = 0,
    Up,
    Right,
    Down,
    Left,
    UpperRight,
    UpperLeft,
    LowerRight,
    LowerLeft,
    Max
}

internal enum Compass
{
    None,
    East,
    West,
    North,
    South
}
