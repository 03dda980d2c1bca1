/*
 * Integer 2D vector used for grid positions, directions and offsets on a world that wraps at both
 * edges. The coordinate constructor, Set(x, y) and every arithmetic operator pass through Loop, so
 * their results lie in 0..WORLD_SIZE-1 on each axis. Set(Angle) and Set(Vector) assign without
 * wrapping, which is how unit directions such as Up keep a -1 component. Adding a unit direction
 * to a position therefore gives the neighbouring cell, wrapped around the edge.
 */
using System;
using System.Linq;

namespace LivingWorldDX {
class Vector {
    internal int X { get; private set; }
    internal int Y { get; private set; }

    /// <summary>
    /// Returns |X| + |Y| modulo 64. For (3, -4) that is 7, and (64, 0) gives 0.
    /// </summary>
    internal int GetMagnitude() {
        var x = X;
        var y = Y;
        if (x < 0) x = -x;
        if (y < 0) y = -y;
        var magnitude = x + y;
        magnitude %= 64;
        return magnitude;
    }
    internal int DistanceSquared => X * X + Y * Y;
    internal Angle Angle {
        get {
            // A zero magnitude gives None. Otherwise the larger squared component picks the axis,
            // and ties go to the horizontal branch, so (2, -2) yields Right.
            if (GetMagnitude() == 0)
                return Angle.None;
            if (X * X < Y * Y) {
                if (Y < 0)
                    return Angle.Up;
                else
                    return Angle.Down;
            } else {
                if (X < 0)
                    return Angle.Left;
                else
                    return Angle.Right;
            }
        }
    }
    internal Vector Normal => new Vector(Angle);
    internal Vector() => Set(0, 0);
    internal Vector(int _x, int _y) => Set(_x, _y);
    internal Vector(Angle angle) => Set(angle);
    internal Vector(Angle angle, int Distance) => Set(angle, Distance);
    internal Vector(Compass compas) => Set(CompasstoAngle(compas));
    internal Vector(Compass compas, int Distance) => Set(CompasstoAngle(compas), Distance);

    /// <summary>
    /// Brings negative values into range with ((v % size) + size) % size, so X = -1 becomes
    /// WORLD_SIZE_X - 1.
    /// </summary>
    void Loop() {
        if (Y >= Define.WORLD_SIZE_Y)
            Y %= Define.WORLD_SIZE_Y;
        if (Y < 0)
            Y = ((Y % Define.WORLD_SIZE_Y) + Define.WORLD_SIZE_Y) % Define.WORLD_SIZE_Y;
        if (X >= Define.WORLD_SIZE_X)
            X %= Define.WORLD_SIZE_X;
        if (X < 0)
            X = ((X % Define.WORLD_SIZE_X) + Define.WORLD_SIZE_X) % Define.WORLD_SIZE_X;
    }

    internal void Set(int _x, int _y) {
        X = _x;
        Y = _y;
        Loop();
    }
    internal void Set(Angle angle) {
        switch (angle) {
            case Angle.Right:
                X = 1;
                Y = 0;
                break;

            case Angle.Left:
                X = -1;
                Y = 0;
                break;

            case Angle.Down:
                X = 0;
                Y = +1;
                break;

            case Angle.Up:
                X = 0;
                Y = -1;
                break;

            case Angle.UpperRight:
                X = 1;
                Y = -1;
                break;

            case Angle.UpperLeft:
                X = -1;
                Y = -1;
                break;

            case Angle.LowerRight:
                X = 1;
                Y = 1;
                break;

            case Angle.LowerLeft:
                X = -1;
                Y = 1;
                break;
            default:
                X = 0;
                Y = 0;
                break;
        }
    }
    /// <summary>
    /// Stretches the angle's unit vector to Distance steps through ChangeMagnitude and copies the
    /// result into this vector.
    /// </summary>
    internal void Set(Angle angle, int Distance) {
        Set(angle);
        Set(ChangeMagnitude(Distance));
    }

    /// <summary>
    /// These shared instances stay mutable through the Set methods, so calling Set on one changes
    /// it for every user.
    /// </summary>
    static internal Vector Up = new Vector(Angle.Up);
    static internal Vector Down = new Vector(Angle.Down);
    static internal Vector Left = new Vector(Angle.Left);
    static internal Vector Right = new Vector(Angle.Right);
    static internal Vector UpperRight = new Vector(Angle.UpperRight);
    static internal Vector UpperLeft = new Vector(Angle.UpperLeft);
    static internal Vector LowerRight = new Vector(Angle.LowerRight);
    static internal Vector LowerLeft = new Vector(Angle.LowerLeft);
    static internal Vector East = new Vector(Compass.East);
    static internal Vector West = new Vector(Compass.West);
    static internal Vector South = new Vector(Compass.South);
    static internal Vector North = new Vector(Compass.North);
    static internal Vector None = new Vector();

    public override string ToString() {
        return $"({X},{Y})";
    }
    /// <summary>
    /// Row-major cell index, unique for in-range coordinates.
    /// </summary>
    internal int ToInt() {
        return Y * Define.WORLD_SIZE_X + X;
    }

    internal void Set(Vector _vector) {
        X = _vector.X;
        Y = _vector.Y;
    }

    internal void Normalize() {
        Set(Angle);
    }
    /// <summary>
    /// Chebyshev distance, the larger of the two axis differences, taken without wrapping around
    /// the world edge. From (0, 0) to (3, 5) it is 5.
    /// </summary>
    internal static int Distance(Vector position, Vector Other) {
        return (new[] { Math.Abs(position.X - Other.X), Math.Abs(position.Y - Other.Y) }).Max();
    }

    /// <summary>
    /// Starts at zero and walks |distance| unit steps, each toward goal = this × distance. For (1,
    /// 0) and 3 the steps land on (1, 0), (2, 0) and (3, 0). A distance of zero returns the zero
    /// vector.
    /// </summary>
    internal Vector ChangeMagnitude(int distance) {
        if (distance == 0) {
            return new Vector();
        } else {
            var result = new Vector();
            var goal = this * distance;
            if (distance < 0)
                distance = -distance;
            for (int i = 0; i < distance; i++)
                result += (goal - result).Normal;

            return result;
        }
    }
    /// <summary>
    /// Maps the four compass points to screen directions, with north as Up; any other value gives
    /// None.
    /// </summary>
    internal Angle CompasstoAngle(Compass compass) {
        switch (compass) {
            case Compass.West:
                return Angle.Left;
            case Compass.East:
                return Angle.Right;
            case Compass.North:
                return Angle.Up;
            case Compass.South:
                return Angle.Down;

        }
        return Angle.None;
    }
    public static Vector operator +(Vector left, Vector right) => new Vector(left.X + right.X, left.Y + right.Y);
    public static Vector operator -(Vector left, Vector right) {
        return left + -right;
    }
    public static Vector operator -(Vector left) => new Vector(-left.X, -left.Y);
    public static Vector operator *(Vector left, int right) => new Vector(left.X * right, left.Y * right);
    public static Vector operator *(int left, Vector right) => new Vector(right.X * left, right.Y * left);
    public static Vector operator /(Vector left, int right) => new Vector(left.X / right, left.Y / right);
    /// <summary>
    /// Equals compares coordinates, so two vectors with equal X and Y are ==.
    /// </summary>
    public static bool operator ==(Vector left, Vector right) {
        // A null right operand compares unequal without calling Equals.
        if ((object)right == null) {
            return false;
        }

        return left.Equals(right);
    }
    public static bool operator !=(Vector left, Vector right) {
        if ((object)right == null) {
            return true;
        }

        return !left.Equals(right);
    }
    /// <summary>
    /// Compares coordinates only, so two separate vectors at the same cell are equal.
    /// </summary>
    public override bool Equals(object obj) {
        if (Object.ReferenceEquals(this, obj))
            return true;
        return obj is Vector other && X == other.X && Y == other.Y;
    }

}
}
