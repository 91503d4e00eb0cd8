#pragma warning disable 1591

namespace EvveVik.Android
{
	public partial class Resource
	{
		
		public partial class Style
		{
			
			public const int AlertDialog = 2131755008;
			
			public const int AlertDialogCustom = 2131755009;
			
			public const int AlertDialogTheme = 2131755010;
			
			public const int AppTheme_Dialog = 2131755011;
			
			public const int Cus_Progress = 2131755012;
			
			public const int DatePickerDialogTheme = 2131755283;
			
			public const int MyAlertDialogTheme = 2131755013;
			
			public const int MyDialogTheme = 2131755014;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
	}
}
#pragma warning restore 1591
