// Stand-in for the social sign-in plug-in: no network. Init completes at once, Login signs in a
// local user, and AppRequest and Feed answer with a result built from the call. In the global
// namespace, as FacebookManager calls it without a using.
using System.Collections.Generic;
using Facebook;

public static class FB {
	const string localUser = "local_user";

	static bool initialized, loggedIn;
	static int lastId;

	public static bool IsLoggedIn { get { return loggedIn; } }

	// Tests: not initialised, logged out.
	public static void resetForTest() {
		initialized = loggedIn = false;
		lastId = 0;
	}

	public static void Init(InitDelegate onInitComplete) {
		initialized = true;
		if(onInitComplete != null) onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback) {
		FBResult result;
		if(!initialized) {
			result = new FBResult("", "FB.Init has not been called");
		} else {
			loggedIn = true;
			result = new FBResult("{\"is_logged_in\":true,\"user_id\":\"" + localUser + "\",\"granted_scopes\":\"" + scope + "\"}");
		}
		if(callback != null) callback(result);
	}

	// Answers {"request":"<id>","to":[recipients]}: the recipients it was given, if any.
	public static void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback) {
		FBResult result;
		if(!loggedIn) {
			result = new FBResult("", "not logged in");
		} else {
			lastId++;
			result = new FBResult("{\"request\":\"" + lastId + "\",\"to\":[" + quoted(to) + "]}");
		}
		if(callback != null) callback(result);
	}

	// Answers {"id":"<user>_<post>","to":"<feed>"}: the post made on the given feed or the user's own.
	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback) {
		FBResult result;
		if(!loggedIn) {
			result = new FBResult("", "not logged in");
		} else {
			lastId++;
			string feed = string.IsNullOrEmpty(toId) ? localUser : toId;
			result = new FBResult("{\"id\":\"" + localUser + "_" + lastId + "\",\"to\":\"" + feed + "\"}");
		}
		if(callback != null) callback(result);
	}

	static string quoted(string[] ids) {
		List<string> q = new List<string>();
		if(ids != null) foreach(string id in ids) q.Add("\"" + id + "\"");
		return string.Join(",", q.ToArray());
	}
}
