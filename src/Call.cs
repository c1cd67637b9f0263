/*
 * Holds the state of one phone call on a numbered channel (number, ring, answer and end times,
 * stop and direction flags, and recording file details) and renders it as a Chinese status
 * message. Clone copies every property into a new instance. Clean resets the number, times and
 * flags, but keeps Channel, RecordFileDir, RecordFile and RecordHandle.
 */
using System;

namespace melvonia.record
{
    class Call
    {
        string number;
        public string Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }
        public short Channel
        {
            get;
            set;
        }        
        public DateTime? CallTime
        {
            get;
            set;
        }
        public DateTime? Start
        {
            get;
            set;
        }
        public DateTime? End
        {
            get;
            set;
        }
        public bool? IsStopped
        {
            get;
            set;
        }
        public bool? IsCallIn
        {
            get;
            set;
        }
        public string RecordFileDir { get; set; }
        public string RecordFile
        {
            get;
            set;
        }
        public int RecordHandle { get; set; }
        public bool Gotit { get; set; }
        /// <summary>
        /// The message depends on which fields are set. Start and End together give the answer and
        /// end times. Start alone gives only the answer time. A stopped call with no Start gives a
        /// missed-call message with ring and end times. Any other case gives only the ring time. An
        /// empty or null Number yields an empty string.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Number))
            {
                if (Start.HasValue && End.HasValue)
                {
                    return string.Format("当前在{0}通道上有{1}来电，接听时间为{2}, 结束时间为{3}", Channel, Number, Start, End);
                }
                else if (Start.HasValue)
                {
                    return string.Format("当前在{0}通道上有{1}来电，接听时间为{2}", Channel, Number, Start);
                }
                else if (IsStopped.HasValue)
                {
                    // When IsStopped is false, the code falls through to the ring-time message
                    // below.
                    if (IsStopped.Value)
                    {
                        return string.Format("当前在{0}通道上有{1}未接来电， 来电时间为{2}， 结束时间为{3}", Channel, Number, CallTime, End);
                    }
                }
                return string.Format("当前在{0}通道上有{1}来电, 来电时间为{2}", Channel, Number, CallTime);
            }
            return string.Empty;
        }
        /// <summary>
        /// Every copied member is a string or a value type, so the clone shares no mutable state
        /// with the original.
        /// </summary>
        internal Call Clone()
        {
            return new Call
            {
                Number = this.Number,
                Channel = this.Channel,
                CallTime = this.CallTime,
                Start = this.Start,
                End = this.End,
                IsStopped = this.IsStopped,
                IsCallIn = this.IsCallIn,
                RecordFileDir = this.RecordFileDir,
                RecordFile = this.RecordFile,
                RecordHandle = this.RecordHandle,
                Gotit = this.Gotit
            };
        }

        internal void Clean()
        {
            // This sets the backing field directly, and the empty Number makes ToString return an
            // empty string until a new number is set.
            number = string.Empty;
            CallTime = null;
            Start = null;
            End = null;
            IsStopped = null;
            IsCallIn = null;
            Gotit = false;
        }
    }
}
