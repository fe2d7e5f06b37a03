/*
 * Holds the build number that Info reads from the BuildVersion JSON resource.
 */
namespace VELMENEX.DevKit.BuildVersion
{
    public class Data
    {
        public int build;
    }
}
