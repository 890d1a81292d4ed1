using Nitro;
using UnityHttp;

namespace PowerUI{

	/// <summary>
	/// An 'ajax'-like handler. It works much the same as it would on the web with one small caveat; binding events works a little differently. 
	/// Instead you write ajax.ProgressEvent = method;
	/// </summary>
	
	public static class Ajax{
		
		/// <summary>
		/// The simple case allows you to just get something from a URL.
		/// </summary>
		public static void Get(string url,DynamicMethod<Void> callback){
			Get(url,callback,null);
		}
		
		/// <summary>
		/// The simple case, with extra data arg.
		/// </summary>
		public static void Get(string url,DynamicMethod<Void> callback,object extraData){
			
			// Create the request:
			HttpRequest request = new HttpRequest(
				url,
				OnAjaxDone
			);
			
			// Assign the extra data:
			request.ExtraData = new object[]{callback,extraData};
			
			// Send it:
			request.Send();
		}
		
		/// <summary>
		/// A posting request.
		/// </summary>
		public static void Post(string url,string postData){
			Post(url,postData,null,null);
		}
		
		/// <summary>
		/// A posting request.
		/// </summary>
		public static void Post(string url,string postData,DynamicMethod<Void> callback){
			Post(url,postData,callback,null);
		}
		
		/// <summary>
		/// A posting request with extra data arg.
		/// </summary>
		public static void Post(string url,string postData,DynamicMethod<Void> callback,object extraData){
			// Create the request:
			HttpRequest request = new HttpRequest(
				url,
				OnAjaxDone
			);
			
			// Assign the extra data:
			request.ExtraData = new object[]{callback,extraData};
			// The body is sent as the UTF-8 bytes of postData.
			request.PostData = System.Text.Encoding.UTF8.GetBytes(postData);
			
			// Send it:
			request.Send();
		}
		
		private static void OnAjaxDone(HttpRequest request){
			// ExtraData arrives as the two-element array packed by Get/Post: the callback first,
			// then the caller's own extra data.
			object[] extra = (object[])request.ExtraData;
			DynamicMethod<Void> callback = (DynamicMethod<Void>)extra[0];
			// ExtraData is swapped back to the caller's value before the callback runs, so the
			// callback sees only what it passed in, never the internal pair.
			request.ExtraData = extra[1];
			if(callback != null){
				callback.Run(new object[]{request});
			}
		}
		
	}
	
}
