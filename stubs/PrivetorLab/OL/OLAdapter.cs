// Stand-in for the maker's online-analytics adapter (PrivetorLab.OL.OLAdapter): holds its development switch.
namespace PrivetorLab.OL
{
	public static class OLAdapter
	{
		public static bool isDev;
	}
}
