/*
 * Declares the Social analytics category; it contains no actions or labels.
 */
namespace SelbeDor
{
	public class Social : CA.AnalyticsCategory<Social>
	{
	}	
}
