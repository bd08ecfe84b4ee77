namespace FyberPlugin
{

	/// <summary>
	/// Defines the user's connection type.
	/// </summary>
	public enum UserConnection {
		wifi=0,
		three_g = 1,
	}
	
	/// <summary>
	/// Defines the user's gender.
	/// </summary>
	public enum UserGender {
		male=0,
		female = 1,
		other = 2,
	}
	
	/// <summary>
	/// Defines the user's sexual orientation as you see it.
	/// </summary>
	public enum UserSexualOrientation {
		straight=0,
		bisexual = 1,
		gay = 2,
		unknown = 3,
	}
	
	/// <summary>
	/// Defines the user's marital status as you see it.
	/// </summary>
	public enum UserMaritalStatus {
		single=0,
		relationship = 1,
		married = 2,
		divorced = 3,
		engaged = 4,
	}
	
	/// <summary>
	/// Defines the user's ethnicity as you see it.
	/// </summary>
	public enum UserEthnicity {
		asian=0,
		black = 1,
		hispanic = 2,
		indian = 3,
		middle_eastern = 4,
		native_american = 5,
		pacific_islander = 6,
		white = 7,
		other = 8,
	}
	
	/// <summary>
	/// Defines the user's education level as you see it.
	/// </summary>
	public enum UserEducation {
		other=0,
		none = 1,
		high_school = 2,
		in_college = 3,
		some_college = 4,
		associates = 5,
		bachelors = 6,
		masters = 7,
		doctorate = 8,
	}
}
