/*
 * Finds which serial port has the hardware attached by probing ports one at a time.
 * FindConntectedHardware walks the given names in order and returns the first for which
 * IsHardwareConnected is true, or null if none answers. Each probe opens a SerialPortChannel,
 * sends "api" with SubmitLine and waits up to one second for a line containing the API tag. That
 * line arrives through NotRequestedLineReceived, and the handler stores it in the shared field
 * before signalling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanraDex.API.Messaging.Channels;
using System.Threading;
using System.Diagnostics;

namespace LanraDex.API.Platform
{
    public class HardwareFinder
    {
        /// <summary>
        /// Each IsHardwareConnected call replaces ar_line and may overwrite _receivedLine; the
        /// handler writes _receivedLine and only then signals ar_line.
        /// </summary>
        private AutoResetEvent ar_line;
        private string _receivedLine;
        
        public HardwareFinder()
        { }

        public string FindConntectedHardware(List<string> serialPorts)
        {
            foreach (string sport in serialPorts)
            {
                Debug.WriteLine(String.Format("[{0}] Probing port: {1}", this.GetType().FullName, sport));

                bool isConnected = IsHardwareConnected(sport);

                Debug.WriteLine(String.Format("[{0}] Hardware detected at port {1}: {2}", this.GetType().FullName, sport, isConnected));

                // Probing stops at the first match, so later ports are never opened; an empty list
                // returns null.
                if (isConnected)
                    return sport;
            }

            return null;
        }
        
        public string FindConntectedHardware(string[] serialPorts)
        {
            return FindConntectedHardware(new List<string>(serialPorts));
        }

        public bool IsHardwareConnected(string serialport)
        {
            try
            {
                SerialPortChannel channel = new SerialPortChannel(serialport);

                // SubmitLine is used instead of SubmitRequest, so the channel stays idle and every
                // incoming line goes to this event, which is raised on a Task; only lines with the
                // API tag are kept.
                channel.NotRequestedLineReceived += (sender, e) =>
                {
                    // If the received line contains the API tag, the channel is responding.
                    if (e.Received.Contains(":api] LanraDex.API "))
                    {
                        _receivedLine = e.Received;
                        ar_line.Set();
                    }
                };

                channel.Open();

                // A fresh, unsignalled event is created for each probe, so a signal left over from
                // an earlier port cannot satisfy this wait.
                ar_line = new AutoResetEvent(false);
                
                // Lets make a request
                channel.SubmitLine("api");

                // wait to the response
                if (!ar_line.WaitOne(1000, false))
                {
                    // If no tagged line arrives within 1000 ms, the port is closed and counted as
                    // not connected.
                    channel.Close();
                    return false;
                }
                channel.Close();

                // The handler signals only after storing a tagged line, so these checks and the
                // final Contains repeat its test on the stored value.
                if (_receivedLine == null || _receivedLine == string.Empty)
                {
                    return false;
                }

                // Uses the simplest form of identification. Basically I want to test if a virtual comm pair
                // is connected to a sensor.
                return _receivedLine.Contains(":api] LanraDex.API ");
            }
            catch (ChannelException ex)
            {
                // Open failures, invalid port names and access errors make the port count as not
                // connected; other exception types reach the caller.
                Debug.WriteLine(ex.Message);
                return false;
            }
            catch (System.IO.IOException ex)
            {
                Debug.WriteLine(ex.Message);
                return false;
            }
            catch (ArgumentException ex)
            {
                Debug.WriteLine(ex.Message);
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                Debug.WriteLine(ex.Message);
                return false;
            }
        }
    }
}
