// A stand-in for Unity's scenes: the start gives Engine the code that builds one.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex;
}

public static class SceneManager
{
    public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };

    // At the end of the frame, as in Unity.
    public static void LoadScene(int sceneBuildIndex) => Engine.load = sceneBuildIndex;
}
