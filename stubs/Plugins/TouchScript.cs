// Stand-in for the TouchScript plug-in: AppController only imports its namespace. The plug-in can't
// be had here.
namespace TouchScript
{
	public class TouchManager { }
}
