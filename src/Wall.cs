using UnityEngine;

/// <summary>
/// Marker only; both bullet types check for this component to destroy themselves.
/// </summary>
public class Wall : MonoBehaviour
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
