/*
 * Component holding the location-object model for the GameObject it sits on.
 */
using UnityEngine;

public class ViewCommonObject : MonoBehaviour
{
    public Model.ModelLocationObject ModelLocationObject;


}
