using UnityEngine;

public class CloudController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        var pos = this.transform.localPosition;

        // Moves 0.5 units left per frame, so the speed depends on frame rate. Starting at x 0, the
        // cloud is removed after 1000 frames.
        float nextXpos = pos.x + SkyController.CLOUD_SPEED;

        this.transform.localPosition = new Vector3(nextXpos, pos.y, pos.z);

        if (nextXpos < SkyController.CLOUD_END_X)
        {
            Destroy(this.gameObject);
        }
    }
}
