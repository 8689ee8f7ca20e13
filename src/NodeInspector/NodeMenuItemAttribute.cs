/*
 * Class-only attribute storing the menu path string passed to its constructor.
 */
namespace NodeInspector
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class NodeMenuItemAttribute : System.Attribute
    {
        public string MenuPath;
        public NodeMenuItemAttribute(string menuPath)
        {
            MenuPath = menuPath;
        }
    }
}
