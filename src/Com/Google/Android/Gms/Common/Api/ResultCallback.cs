namespace Com.Google.Android.Gms.Common.Api
{
	// Namespace: com.google.android.gms.common.api
	#pragma warning disable 1591
	public interface ResultCallback<R> /* com.google.android.gms.common.api.ResultCallback */ where R : global::Com.Google.Android.Gms.Common.Api.Result
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.gms.common.api']/interface[@name='ResultCallback']/method[@name='onResult' and count(parameter)=1 and parameter[1][@type='R']]"
		void onResult(R arg_Result_1);

	}
	#pragma warning restore 1591
}
