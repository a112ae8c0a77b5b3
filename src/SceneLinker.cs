/*
 * Keeps one object alive across scene loads to carry the level, coins, gems and AdminHandled flag
 * set on the admin panel into the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class SceneLinker : MonoBehaviour
{
    private static SceneLinker instance;
    public int LinkerLevel = 1;
    public long LinkerCoins;
    public int LinkerGems;
    public bool AdminHandled;
    public static SceneLinker Instance
    {
        get {
            if (instance == null)
            {
                instance = FindObjectOfType<SceneLinker>();
                if(instance == null)
                {
                    GameObject container = new GameObject("SceneLinker2");
                    instance = container.AddComponent<SceneLinker>();
                }
            }
            return instance;
        }
    }
    private void Start()
    {
        // The Instance getter may already have stored this object before Start runs, hence the
        // instance == this case; any other copy, such as one in a reloaded scene, is destroyed.
        if (instance == null || instance == this)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        Debug.Log(instance);
    }
}
