// Stand-in for the Java class net.hockeyapp.android.utils.FeedbackParser of HockeyApp (the Java
// side that NetHockeyappAndroidUtils' binding calls through JNIEnv): reads a feedback answer in JSON.
using System;
using System.Text.Json;
using Android.Runtime;

namespace Android.JavaSide
{
	[Register ("net/hockeyapp/android/utils/FeedbackParser")]
	class FeedbackParser
	{
		[Register ("net/hockeyapp/android/utils/FeedbackParser$FeedbackParserHolder")]
		public static class FeedbackParserHolder
		{
			public static FeedbackParser INSTANCE = new FeedbackParser ();
		}

		static readonly JsonSerializerOptions options = new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower };

		public static FeedbackParser getInstance ()
		{
			return FeedbackParserHolder.INSTANCE;
		}

		// null when the text is not a feedback answer.
		public FeedbackResponse parseFeedbackResponse (string feedbackResponseJson)
		{
			if (feedbackResponseJson == null)
				return null;
			try {
				return JsonSerializer.Deserialize<FeedbackResponse> (feedbackResponseJson, options);
			} catch (JsonException) {
				return null;
			}
		}
	}
}
