using UnityEngine;

public class Test : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This sets a white material at 0.3 alpha every frame; .material gives this renderer its
        // own copy.
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.3f);
    }
}
