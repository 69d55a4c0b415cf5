/*
 * Public entry point for creating a LimeGate, whose constructor is internal.
 */
using Formula.Data.Launcher;

namespace Formula.Services.Lime {
	public static class LimeFactory {

		public static ILimeGate CreateLimeGate(LimeApiServiceInfo limeApiServiceInfo, bool allowProxy) {
			return new LimeGate(limeApiServiceInfo, allowProxy);
		}

	}
}
