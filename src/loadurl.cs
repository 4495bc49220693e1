using UnityEngine;
using System;
using System.Collections;

public sealed class loadurl : MonoBehaviour
{
	const string URL = "https://besthttp.azurewebsites.net/Content/AssetBundle.html";

	private AssetBundle cachedBundle;

	public string AssetName = string.Empty;

	private IEnumerator Start ()
	{

        print("In start method....");
		using (WWW www = new WWW(URL)) {
			yield return www;
			// Throwing here ends the coroutine, so nothing is instantiated after a failed
			// download.
			if (www.error != null)
				throw new Exception ("WWW download had an error:" + www.error);
		
			AssetBundle bundle = www.assetBundle;
            if (AssetName == string.Empty) {

                Instantiate (bundle.mainAsset);

                string [] assetNames=bundle.GetAllAssetNames();
                for (int k = 0; k < assetNames.Length; k++) {
                    print("alllha=" + assetNames[k]);
                }
                print("In instantiate method....");

            }else {
                Instantiate (bundle.LoadAsset (AssetName));
                print("In else method....");
            }

		} // memory is freed from the web stream (www.Dispose() gets called implicitly)
	}
}
