public static class GameLevel { public static void Build() { } }
