// Stand-in for UniSWF namespaces the game imports but takes nothing from.
namespace pumpkin.physics {}
namespace pumpkin.swf.config {}
namespace pumpkin.tween {}
namespace pumpkin.twindow {}
