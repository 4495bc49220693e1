namespace Com.Google.Android.Gms.Common.Api
{
	// Namespace: com.google.android.gms.common.api
	#pragma warning disable 1591
	public interface Result /* com.google.android.gms.common.api.Result */
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.gms.common.api']/interface[@name='Result']/method[@name='getStatus' and count(parameter)=0]"
		global::Com.Google.Android.Gms.Common.Api.Status getStatus();

	}
	#pragma warning restore 1591
}
