namespace NodeInspector
{
    /// <summary>
    /// One way connect.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Field)]
    public class NextNodeAttribute : System.Attribute { }
}
