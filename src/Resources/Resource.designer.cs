#pragma warning disable 1591
// Resource ids of Resources/values, as Xamarin.Android writes them.

namespace TowerFightGame
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		public partial class String
		{
			// aapt resource value: 0x7F040000
			public const int GameName = 2130968576;
		}
	}
}
#pragma warning restore 1591
