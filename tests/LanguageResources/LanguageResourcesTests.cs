using Bratenix.LanguageResources.Properties;
using Xunit;

namespace Tests.LanguageResources
{
    public class LanguageResourcesTests
    {
        [Fact]
        public void StringsAndImagesLoad()
        {
            Assert.Equal("Don't show this dialog again", Resources.BRATENIX_RES_DONOTSSHOWAGAIN);
            Assert.Equal(16, Resources.Success.Width);
            Assert.Equal(16, Resources.ProjectRootOpen.Width);
        }
    }
}
