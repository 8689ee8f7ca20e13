/// <summary>
/// Location loading contract with separate Init and Load steps.
/// </summary>
public interface ILoadLocationStrategy
{
    void Init();
    void Load();
}
