// Namespaces of the game that some files import but that hold none of the types present here.
// Declaring them is enough inside this assembly: a using of a namespace declared empty in the same compilation compiles.
namespace Common { }
namespace Common.LoadWindow { }
namespace Common.TimeUtils { }
namespace Controller { }
namespace GameConfigurations { }
namespace Loader { }
namespace LoaderProject { }
namespace Movements { }
namespace Services { }
namespace UI { }
namespace Windows { }
namespace Wrappers { }
