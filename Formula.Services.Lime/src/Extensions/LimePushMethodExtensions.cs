/*
 * IsChatTimer is true for both timer methods, ChatTimer and SendMessageTimer.
 */
using Formula.Services.Lime.Data;

namespace Formula.Services.Lime.Extensions
{
	public static class LimePushMethodExtensions
	{

		public static bool IsChatTimer(this LimePushMethod method) {
			return method == LimePushMethod.ChatTimer || method == LimePushMethod.SendMessageTimer;
		}
	}
}
