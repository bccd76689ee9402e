#pragma warning disable 1591

namespace FendeTia {
	
	
	/// <summary>
	///  Defines a set of Constants that can be used when referring to embedded resources
	/// </summary>
	public class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant {
		public Resource() {
		}
	}
}
#pragma warning restore 1591
