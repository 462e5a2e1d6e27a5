using UnityEngine;

public class pos_cam : MonoBehaviour
{
    public Transform poscam;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame moves 7% of the remaining distance, easing the camera toward poscam.
        transform.position = Vector3.Lerp(transform.position, poscam.position, 0.07f); 
    }
}
