/*
 * Declares enums for level kinds, status bar handling and click errors.
 */
using UnityEngine;
using Analytics;


namespace ChartboostSDK {
	public enum CBLevelType {
		/// <summary>
		/// Starting at 1 gives the following members the values 2 through 5.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	}

	public enum CBStatusBarBehavior{
		Ignore,
		RespectButtons,
		Respect
	}

	public enum CBClickError{
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}

}
