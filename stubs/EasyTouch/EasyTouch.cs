// Stand-in for the EasyTouch plug-in: the game imports its namespace and calls nothing in it.
namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch { }
}
