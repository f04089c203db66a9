// Stand-in for Unity's scene manager: loading a scene prints its name.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(string sceneName) => Console.WriteLine("Scene loaded: " + sceneName);
}
