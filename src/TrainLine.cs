/*
 * Scene anchors for a shop display line: start, target and exit points, plus two cameras.
 */
using UnityEngine; 

public class TrainLine : MonoBehaviour 
{
    public GameObject target;
    public GameObject startPoint;
    public GameObject outPoint;
    public GameObject trainCamera;
    public GameObject carriedgeCamera;
}
