/*
 * MAX equals the number of members before it, 4 and 2, with Reserved after it.
 */
namespace TORRILOR
{
	public enum TORRILOREnvironment : int { QA, Staging, Production, Development, MAX, Reserved }
	public enum TORRILORPlatform : int { Desktop, Silverlight, MAX, Reserved }
}
