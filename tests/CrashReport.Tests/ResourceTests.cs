using System;
using System.Globalization;
using CrashReport.Properties.Resources.Message;
using CrashReport.Properties.Resources.URL;
using Xunit;

namespace CrashReport.Tests
{
    public class ResourceTests
    {
        [Fact]
        public void ArabicToolTitle_DiffersFromNeutral()
        {
            // App opens the right-to-left window only when these differ.
            var neutral = Message.ResourceManager.GetString("ToolTitle", new CultureInfo(""));
            var arabic = Message.ResourceManager.GetString("ToolTitle", new CultureInfo("ar"));

            Assert.NotEqual(neutral, arabic, StringComparer.Ordinal);
        }

        [Fact]
        public void Urls_AreAbsolute()
        {
            // Both link handlers pass these to new Uri(), which throws on anything else.
            Assert.True(new Uri(URL.PrivacyPolicy).IsAbsoluteUri);
            Assert.True(new Uri(URL.TroubleShooting).IsAbsoluteUri);
        }
    }
}
