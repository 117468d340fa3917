/*
 * Creates the preview control and expects "Animation 7" for number 7 and true from ReleaseGraphic.
 */
using Vorschau3Lib;
using Xunit;

namespace Tests
{
    public class Vorschau3Tests
    {
        [Fact]
        public void TheControlAnswersThroughItsInterop()
        {
            Vorschau3 vorschau = new Vorschau3();
            Assert.Equal("Animation 7", vorschau.GetAnimationName(7));
            Assert.True(vorschau.ReleaseGraphic());
        }
    }
}
