// ParrillaMarketingItem.cs and UpgradeItemPrefab.cs import these two namespaces but use nothing
// from them; a namespace exists only when it declares a type, hence the empty markers.
namespace Assets.MyScripts {
	internal class Marker {
	}
}

namespace Assets.MyClasses {
	internal class Marker {
	}
}
