namespace LivingWorldDX {
	static class Month {
		/// <summary>
		/// ex) -13月目  -14月目 -15 月目
		/// 11月         10月       9 月目
		///
		/// 13 % 12 = 1
		///
		/// </summary>
		internal static int Loop(int X) {
			// Maps any integer into 0–11.
			if (X >= Define.MONTHS)
				X %= Define.MONTHS;
			// For example, −13 gives (12 − 1) % 12 = 11 and −12 gives 12 % 12 = 0.
			if (X < 0) X = (Define.MONTHS - -(X) % Define.MONTHS) % Define.MONTHS;
			return X;
		}
	}
}
