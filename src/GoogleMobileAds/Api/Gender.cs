namespace GoogleMobileAds.Api {
	/// <summary>
	/// Represents the gender of a given user.
	/// </summary>
	public enum Gender {
		/// <summary>
		/// Represents an unknown gender.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// Represents a male gender.
		/// </summary>
		Male = 1,

		/// <summary>
		/// Represents a female gender.
		/// </summary>
		Female = 2,
	}
}
