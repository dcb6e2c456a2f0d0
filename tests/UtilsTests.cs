/*
 * Tests the quality-level and task helpers: a quality name must match QualitySettings.names
 * exactly, with misses logged to standard error and the current level left unchanged, and
 * WaitUntil must finish once its condition first returns true.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Briveria.Platform.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void QualityLevelIsPickedByItsExactName()
        {
            Assert.True(QualitySettingsUtils.SetQualityLevelByName("Very High"));
            // Very High sits at index 4 in names.
            Assert.Equal(4, QualitySettings.GetQualityLevel());

            var errors = new StringWriter();
            var standardError = Console.Error;
            // Debug.LogError writes to Console.Error, so redirecting it captures the messages for
            // the asserts below.
            Console.SetError(errors);
            Assert.False(QualitySettingsUtils.SetQualityLevelByName("very high"));
            Assert.Equal(-1, QualitySettingsUtils.GetQualityLevelByName("Missing"));
            Console.SetError(standardError);

            Assert.Equal(4, QualitySettings.GetQualityLevel());
            Assert.Contains("very high", errors.ToString());
            Assert.Contains("Missing", errors.ToString());
        }

        [Fact]
        public async Task WaitUntilReturnsOnceTheConditionTurnsTrue()
        {
            var polls = 0;
            // The condition must be polled until its third call and not once more.
            await TaskUtils.WaitUntil(() => ++polls >= 3);
            Assert.Equal(3, polls);
        }
    }
}
