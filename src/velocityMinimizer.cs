using UnityEngine;

public class velocityMinimizer : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized;
    }

    /// <summary>
    /// Stops physics for 0.3 s. Invoke finds on() by its name string, so renaming it breaks the
    /// call.
    /// </summary>
    void off()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        Invoke("on", 0.3f);
    }

    void on()
    {
        GetComponent<Rigidbody>().isKinematic = false;
    }
}
