/*
 * Named text style categories, from big titles to buttons.
 */
namespace BraroLia
{
    public enum TextStyleType
    {
        TitleBig = 0,
        TitleContent = 1,
        Text = 2,
        Button = 3,
        BigContent = 4,
        BigButton = 5,
    }
}
