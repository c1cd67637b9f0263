/*
 * Checks the text Call produces in each state, and checks that Clean resets the per-call fields
 * while an earlier Clone keeps them.
 */
namespace melvonia.record.tests
{
    using System;
    using Xunit;

    public class CallTests
    {
        private static readonly DateTime Ring = new DateTime(2026, 1, 2, 9, 0, 0);
        private static readonly DateTime Answer = Ring.AddSeconds(5);
        private static readonly DateTime Hangup = Ring.AddMinutes(3);

        [Fact]
        public void ToStringFollowsTheCallState()
        {
            var call = new Call { Number = "13800000000", Channel = 2, CallTime = Ring };
            // With no Start, the incoming-call line is the same whether IsStopped is null or
            // false.
            Assert.Equal($"当前在2通道上有13800000000来电, 来电时间为{Ring}", call.ToString());
            call.IsStopped = false;
            Assert.Equal($"当前在2通道上有13800000000来电, 来电时间为{Ring}", call.ToString());
            call.IsStopped = true;
            call.End = Hangup;
            // A stopped call with an End but no Start reads as missed and shows both the ring and
            // end times.
            Assert.Equal($"当前在2通道上有13800000000未接来电， 来电时间为{Ring}， 结束时间为{Hangup}", call.ToString());
            call.End = null;
            // Setting Start switches to the answered wording, and the end time is appended once
            // End is set again.
            call.Start = Answer;
            Assert.Equal($"当前在2通道上有13800000000来电，接听时间为{Answer}", call.ToString());
            call.End = Hangup;
            Assert.Equal($"当前在2通道上有13800000000来电，接听时间为{Answer}, 结束时间为{Hangup}", call.ToString());
            // A call with neither Number nor CallTime gives an empty string even though it was
            // answered.
            Assert.Equal(string.Empty, new Call { Channel = 2, Start = Answer }.ToString());
        }

        [Fact]
        public void CleanKeepsTheCloneAndTheRecording()
        {
            var call = new Call
            {
                Number = "13800000000", Channel = 3, CallTime = Ring, Start = Answer, End = Hangup, IsStopped = true,
                IsCallIn = true, RecordFileDir = "rec", RecordFile = "rec/1.wav", RecordHandle = 7, Gotit = true
            };
            string line = call.ToString();
            // Clean must not reach the clone, which keeps the same text as well as Gotit, IsCallIn
            // and RecordFile.
            var copy = call.Clone();
            call.Clean();

            Assert.Equal(line, copy.ToString());
            Assert.True(copy.Gotit && copy.IsCallIn == true && copy.RecordFile == "rec/1.wav");
            Assert.Equal(string.Empty, call.ToString());
            Assert.Null(call.CallTime ?? call.Start ?? call.End);
            Assert.Null(call.IsStopped ?? call.IsCallIn);
            Assert.False(call.Gotit);
            // Clean leaves the channel and the recording directory, file and handle as they were.
            Assert.Equal((3, "rec", "rec/1.wav", 7), (call.Channel, call.RecordFileDir, call.RecordFile, call.RecordHandle));
        }
    }
}
