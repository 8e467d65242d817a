// A stand-in for Unity's scenes: the start gives Engine the code that builds one.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex;
}

public static class SceneManager
{
    public static Scene GetActiveScene() => new() { buildIndex = Engine.scene };

    public static void LoadScene(int sceneBuildIndex) => Engine.load = sceneBuildIndex;
}
