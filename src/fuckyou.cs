using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class fuckyou : MonoBehaviour
{
    public Button mybutton;
    // Start is called before the first frame update
    void Start()
    {
        mybutton.GetComponent<Button>().onClick.AddListener(restart);
    }

    void restart()
    {
        // Single mode unloads all open scenes before loading Gameplay, the same as the default
        // LoadScene.
        SceneManager.LoadScene("Gameplay",LoadSceneMode.Single);
    }
}
