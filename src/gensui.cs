using UnityEngine;

public class gensui : MonoBehaviour
{

    public Transform zhujian;

    public float z;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
            z = zhujian.transform.position.z;
            // Snaps exactly onto zhujian each frame, with no offset or smoothing.
            this.transform.position = zhujian.transform.position;
    }
}
