/*
 * Declares one abstract method that subclasses implement, given an app id string.
 */
namespace VELMENEX.DevKit.APP
{
    public abstract class AReviewApp : KBI<AReviewApp>
    {
        public abstract void ReviewApp(string appid);
    }
}
