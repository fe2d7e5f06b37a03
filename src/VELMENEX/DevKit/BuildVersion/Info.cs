/*
 * At startup, logs a banner with the build number from the BuildVersion JSON resource and the
 * app's product name, package identifier and version. It then destroys its own GameObject, so it
 * runs once.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace VELMENEX.DevKit.BuildVersion
{
    public class Info : MonoBehaviour
    {
        public const string fileName = "BuildVersion";
        void Start()
        {
            string str = "****************BuildVersion****************\n";
            // If the resource is missing or the JSON is bad, the exception is logged and only the
            // build line is left out.
            try
            {
                TextAsset textAsset = Resources.Load<TextAsset>(fileName);
                Data fileData = JsonConvert.DeserializeObject<Data>(textAsset.text);

                str += "Build = " + fileData.build + "\n";
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }

            str += "ProductName = " + Application.productName + "\n";
            str += "PackageName = " + Application.identifier + "\n";
            str += "VersionName = " + Application.version + "\n";

            str += "********************************************";
            Debug.Log(str);

            Destroy(gameObject);
        }
    }
}
