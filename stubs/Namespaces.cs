// Stand-in for the plug-in namespaces that GamingUI names and uses nothing of.
namespace D2 { }
namespace OSA { }
