namespace Com.Google.Android.Gms.Common.Api {
public partial interface Result {
/// <summary>
/// <para>Get the more detailed status of the operation. </para>
/// </summary>
/// <returns>
/// <para>The status of the result. </para>
/// </returns>
global::Com.Google.Android.Gms.Common.Api.Status getStatus();
}
/// <summary>
/// <para>A callback that notifies a listener when the result is ready. </para>
/// </summary>
public partial interface ResultCallback<R> where R : global::Com.Google.Android.Gms.Common.Api.Result {
/// <summary>
/// <para>Called when the result is ready. </para>
/// </summary>
void onResult(R arg_Result_1);
}
}
