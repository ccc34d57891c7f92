// Stand-in for the social sign-in plug-in: the result of a call and the callback types.
namespace Facebook {
	public delegate void InitDelegate();

	public delegate void FacebookDelegate(FBResult result);

	public class FBResult {
		public string Error { get; private set; }
		public string Text { get; private set; }

		public FBResult(string text, string error = null) {
			Text = text;
			Error = error;
		}
	}
}
