/*
 * Pooled object contract with a group key, a list of pool states, a creation step and a push hook.
 */
using System.Collections.Generic;

public interface IPoolObject<T>
{
    T Group { get; }

    List<eStatePoolObject> statePoolObj { get; set; }

    void Create();
    void OnPush();
}
