using static Kit;

public static partial class Scenes
{
    /// <summary>The loading screen between scenes: it goes on to the scene stored as the next one.</summary>
    public static void Loading()
    {
        MainCamera();
        Txt("LoadingText", Ui("Canvas"), "Loading...");
        Add<SceneManagerCodedByTheWorstProgrammerInTheWorld>(Obj("SceneLoader"));
    }
}
