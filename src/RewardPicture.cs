using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Holds references to the parts of one reward icon; it has no behaviour of its own.
/// </summary>
public class RewardPicture : MonoBehaviour
{
    [SerializeField]
    public Image background;

    [SerializeField]
    public Image rewardImage;

    [SerializeField]
    public Text rewardCount;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
