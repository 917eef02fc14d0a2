public class NGUIManager
{
    // While the UI is shown, the paddle and the ball wait.
    public static bool isShow;
}
