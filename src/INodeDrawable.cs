/// <summary>
/// Anything that can draw itself through a single Draw call.
/// </summary>
public interface INodeDrawable
{
    void Draw();
}
