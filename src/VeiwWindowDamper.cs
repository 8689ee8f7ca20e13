/*
 * Window that draws above its siblings when enabled, hides itself when pushed into the pool, and
 * on Close returns to the pool only while active.
 */
using UnityEngine;

public class VeiwWindowDamper : WindowViewBase
{
    public override void OnEnable()
    {
        gameObject.transform.SetAsLastSibling();
    }

    public override void Start()
    {
    }

    public override void OnPush()
    {
        gameObject.SetActive(false);
    }

    public override void Close()
    {
        if (gameObject.activeSelf)
            UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowDamper, this);
    }
}
