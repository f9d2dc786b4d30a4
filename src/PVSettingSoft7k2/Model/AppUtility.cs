/*
 * Two process-wide settings: language text, empty at start, and Permissions, 0 at start.
 */
using System;
namespace PVSettingSoft7k2.Model
{
	public static class AppUtility
	{
        public static String localLanguage = "";
        public static int Permissions = 0;
    }
}
