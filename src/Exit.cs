using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Exit : MonoBehaviour
{
    public Button mybutton;

    // Start is called before the first frame update
    void Start()
    {
        mybutton.GetComponent<Button>().onClick.AddListener(endlife);

    }

    void endlife()
    {
        // Quits a built player; in the Editor this call does nothing.
        Application.Quit();
    }
   
}
