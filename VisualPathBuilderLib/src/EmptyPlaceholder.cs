/*
 * Declares an empty public class with only a default constructor.
 */
namespace VisualPathBuilderLib
{
	public class EmptyPlaceholder
	{
		public EmptyPlaceholder()
		{
		}
	}
}
