/*
 * Stand-in for the namespaces of outside libraries that some scripts import without using any of
 * their members (Core, Msg, RestClient, XMLModel, TDLib, Mitato, CombatState): each holds one
 * empty marker so that the imports resolve.
 */
namespace Core { internal static class Marker { } }
namespace Core.Assets { internal static class Marker { } }
namespace Core.Audio { internal static class Marker { } }
namespace Core.Resource { internal static class Marker { } }
namespace Core.Info { internal static class Marker { } }
namespace Msg.SearchMessage { internal static class Marker { } }
namespace Msg.BagSvrMessage { internal static class Marker { } }
namespace RestClient.Core { internal static class Marker { } }
namespace XMLModel { internal static class Marker { } }
namespace TDLib.Demo { internal static class Marker { } }
namespace Mitato { internal static class Marker { } }
namespace CombatState { internal static class Marker { } }
