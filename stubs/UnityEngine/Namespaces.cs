// Stand-in: namespaces of Unity and its standard assets that the scripts only import.
namespace UnityEngine.Networking { }
namespace UnityStandardAssets.Characters.ThirdPerson { }
namespace VRStandardAssets.Menu { }
