using UnityEngine;

/// <summary>
/// The Unity message methods here are empty.
/// </summary>
public class MiniGameClick : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
