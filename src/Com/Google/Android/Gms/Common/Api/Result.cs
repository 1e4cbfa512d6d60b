/*
 * Declares a result that reports a Status, and a generic callback that receives one such result.
 */
using Sharpen;

using ArrayList = System.Collections.ArrayList;

namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Status getStatus ();
	}
	public interface ResultCallback<R> where R : Result
	{
		void onResult (R arg_Result_1);
	}
}
