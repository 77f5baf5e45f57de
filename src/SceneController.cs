using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{

    public static SceneController instance { get; private set; }

    private void Awake()
    {
        // A copy arriving in a later scene is destroyed, so only the first instance persists.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // The first scene holding this object immediately advances to the next build index.
        NextScene();
    }

    ///<summary>
    /// Load Next Scene by Build Index
    ///</summary>
    public void NextScene()
    {
        int nextIdx = SceneManager.GetActiveScene().buildIndex + 1;
        // On the last scene in the build this does nothing.
        if (nextIdx < SceneManager.sceneCountInBuildSettings)
        {
            SceneManager.LoadScene(nextIdx);
        }
    }

    ///<summary>
    /// Load Scene by Build Index
    ///</summary>
    public void LoadScene(int index)
    {
        if (index < SceneManager.sceneCountInBuildSettings)
        {
            SceneManager.LoadScene(index);
        }
    }

    ///<summary>
    /// Load Scene by Scene Name
    ///</summary>
    public void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }
}
