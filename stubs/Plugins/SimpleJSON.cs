// Stand-in for the SimpleJSON library: one script imports its namespace and calls nothing of it.
namespace SimpleJSON
{
	public class JSONNode
	{
	}
}
