public static class DrivingScene
{
    public static void Build()
    {
    }
}
