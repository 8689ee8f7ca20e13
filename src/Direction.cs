using UnityEngine;

/// <summary>
/// Direction struct - its job is take 2 integer value x/y and combine them 
/// as direction. If more than expected directions prospect and constants system.
/// </summary>
public struct Direction
{
    #region Static vars
    /// <summary>
    /// None is the default (0,0). The other statics also begin at (0,0) and are filled on first
    /// access.
    /// </summary>
    private static Direction m_None = default(Direction);
    private static Direction m_Down;
    private static Direction m_Up;
    private static Direction m_Left;
    private static Direction m_Right;
    private static Direction m_DownRight;
    private static Direction m_DownLeft;
    private static Direction m_UpRight;
    private static Direction m_UpLeft;
    #endregion

    #region Vars
    public int x;
    public int y;
    #endregion

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="Direction"/> struct. 
    /// </summary>
    /// <param name="x">The x axis value.</param>
    /// <param name="y">The y axis value.</param>
    public Direction(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
    #endregion

    #region Getters directions
    /// <summary>
    /// Gets the down direction.
    /// </summary>
    public static Direction Down
    {
        get
        {
            // (0,0) marks a direction not yet set. This works because every named direction except
            // None has a non-zero component.
            if (m_Down.x == 0 && m_Down.y == 0)
            {
                // y grows downward: Down is (0,1) and Up is (0,-1).
                m_Down = new Direction(0, 1);
            }

            return m_Down;
        }
    }

    public static Direction Up
    {
        get
        {
            if (m_Up.x == 0 && m_Up.y == 0)
            {
                m_Up = new Direction(0, -1);
            }

            return m_Up;
        }
    }

    public static Direction Left
    {
        get
        {
            if (m_Left.x == 0 && m_Left.y == 0)
            {
                m_Left = new Direction(-1, 0);
            }

            return m_Left;
        }
    }

    public static Direction Right
    {
        get
        {
            if (m_Right.x == 0 && m_Right.y == 0)
            {
                m_Right = new Direction(1, 0);
            }

            return m_Right;
        }
    }

    public static Direction DownRight
    {
        get
        {
            if (m_DownRight.x == 0 && m_DownRight.y == 0)
            {
                // Diagonals combine the axis values, so DownRight is (1,1).
                m_DownRight = new Direction(1, 1);
            }

            return m_DownRight;
        }
    }

    public static Direction DownLeft
    {
        get
        {
            if (m_DownLeft.x == 0 && m_DownLeft.y == 0)
            {
                m_DownLeft = new Direction(-1, 1);
            }

            return m_DownLeft;
        }
    }

    public static Direction UpRight
    {
        get
        {
            if (m_UpRight.x == 0 && m_UpRight.y == 0)
            {
                m_UpRight = new Direction(1, -1);
            }

            return m_UpRight;
        }
    }

    public static Direction UpLeft
    {
        get
        {
            if (m_UpLeft.x == 0 && m_UpLeft.y == 0)
            {
                m_UpLeft = new Direction(-1, -1);
            }

            return m_UpLeft;
        }
    }

    public static Direction None
    {
        get
        {
            return m_None;
        }
    }

    public static Direction Null
    {
        get
        {
            return m_None;
        }
    }
    #endregion

    #region Extension methods for directions
    /// <summary>
    /// Determines whether the specified <see cref="Direction"/> is equal to this instance.
    /// </summary>
    /// <param name="a">The a.</param>
    /// <param name="b">The b.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="Direction"/> is equal; otherwise, <c>false</c>.
    /// </returns>
    public static bool operator == (Direction a, Direction b)
    {
        // Only x and y are compared, so new Direction(0,1) equals Down.
        if (a.x == b.x && a.y == b.y)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Determines whether the specified <see cref="Direction"/> is not equal to this instance.
    /// </summary>
    /// <param name="a">The a.</param>
    /// <param name="b">The b.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="Direction"/> is not equal; otherwise, <c>false</c>.
    /// </returns>
    public static bool operator != (Direction a, Direction b)
    {
        if (a.x != b.x || a.y != b.y)
        {
            return true;
        }

        return false;
    }
    #endregion

    #region Object funcs
    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="Direction"/>.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object"/> to compare with the current <see cref="Direction"/></param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="System.Object"/> is equal to the current
    /// <see cref="Direction"/>; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        // ValueType.Equals compares the field values, so for two Directions it agrees with ==.
        return base.Equals (obj);
    }

    /// <summary>
    /// Serves as a hash function for a <see cref="Direction"/> object.
    /// </summary>
    /// <returns>A hash code for this instance that is suitable for use in
    /// hashing algorithms and data structures such as a hash table.</returns>
    public override int GetHashCode()
    {       
        // Equal Directions hold equal fields and so get equal hashes.
        return base.GetHashCode();
    }
    #endregion

    /// <summary>
    /// Reverses the direction.
    /// </summary>
    /// <param name="direction">The direction to reverse.</param>
    /// <returns>The reversed direction.</returns>
    public static Direction ReverseDirection(Direction direction)
    {
        // Each comparison goes through a getter, which also fills its cached static. A value
        // matching no named direction, None included, gives None.
        if (direction == Direction.Down)
        {
            return Direction.Up;
        }

        if (direction == Direction.Up)
        {
            return Direction.Down;
        }

        if (direction == Direction.Left)
        {
            return Direction.Right;
        }

        if (direction == Direction.Right)
        {
            return Direction.Left;
        }

        if (direction == Direction.DownRight)
        {
            return Direction.DownLeft;
        }

        if (direction == Direction.DownLeft)
        {
            return Direction.DownRight;
        }

        if (direction == Direction.UpRight)
        {
            return Direction.UpLeft;
        }

        if (direction == Direction.UpLeft)
        {
            return Direction.UpRight;
        }

        return Direction.None;          
    }

    /// <summary>
    /// Return a value in string according to the <see cref="Direction"/> <paramref name="direction"/> struct
    /// </summary>
    /// <param name="direction">A value as <see cref="Direction"/>.</param>
    /// <returns>String of the <see cref="Direction"/> value</returns>
    internal static string GetStringDirection(Direction direction)
    {
        // Any other value, including None and unnamed ones such as (2,0), gives "None".
        if (direction == Direction.Up)
        {
            return "Up";
        } 
                
        if (direction == Direction.Down)
        {
            return "Down";
        }

        if (direction == Direction.Right)
        {
            return "Right";
        }

        if (direction == Direction.Left)
        {
            return "Left";
        }

        if (direction == Direction.DownLeft)
        {
            return "DownLeft";
        }

        if (direction == Direction.DownRight)
        {
            return "DownRight";
        }
       
        if (direction == Direction.UpLeft)
        {
            return "UpLeft";
        }
        
        if (direction == Direction.UpRight)
        {
            return "UpRight";
        }

        return "None";
    }
}
