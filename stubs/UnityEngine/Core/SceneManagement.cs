// Stand-in for Unity's UnityEngine.SceneManagement namespace: the scripts import it; scene loading goes through Application.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
