// Stand-in for HockeyApp's Java classes net.hockeyapp.android.objects.FeedbackResponse, Feedback
// and FeedbackMessage (the Java side of NetHockeyappAndroidUtils' FeedbackResponse binding): a
// feedback answer, its status and token and the feedback thread with its messages (required
// members: JSON without them is not a feedback answer).
using System.Collections.Generic;
using Android.Runtime;

namespace Android.JavaSide
{
	[Register ("net/hockeyapp/android/objects/FeedbackResponse")]
	class FeedbackResponse
	{
		public required string Status { get; set; }
		public string Token { get; set; }
		public required Feedback Feedback { get; set; }
	}

	[Register ("net/hockeyapp/android/objects/Feedback")]
	class Feedback
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Email { get; set; }
		public string CreatedAt { get; set; }
		public required List<FeedbackMessage> Messages { get; set; }
	}

	[Register ("net/hockeyapp/android/objects/FeedbackMessage")]
	class FeedbackMessage
	{
		public int Id { get; set; }
		public string Subject { get; set; }
		public string Text { get; set; }
		public string Name { get; set; }
		public string CreatedAt { get; set; }
	}
}
