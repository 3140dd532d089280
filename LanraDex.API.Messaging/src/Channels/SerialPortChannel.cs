/*
 * Serial-port implementation of Channel. The constructor configures a SerialPort for 115200 baud,
 * 8 data bits, no parity, one stop bit and a CRLF line ending, and hooks its DataReceived event.
 * Outgoing text goes from Channel.SubmitLine through OnSubmitLine to SerialPort.WriteLine.
 * Incoming bytes are split into lines in the DataReceived handler, which runs on a thread supplied
 * by the port. Each non-empty line is passed to Channel.ReceiveLine, where it may release a
 * waiting SubmitRequest or raise NotRequestedLineReceived. Open must be called before anything is
 * sent.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Diagnostics;
using System.Threading;

namespace LanraDex.API.Messaging.Channels
{
    public class SerialPortChannel : Channel, IDisposable
    {
        /// <summary>
        /// The port the channel is attached to.
        /// </summary>
        private SerialPort _serialPort;

        /// <summary>
        /// Gets if the serial port is open.
        /// </summary>
        public override bool IsOpen
        {
            // Reads the SerialPort's own state, so it reports false once Close or Dispose has
            // closed the port.
            get { return _serialPort.IsOpen; }
        }

        /// <summary>
        /// The argument is the port name handed to SerialPort; the port is only configured here and
        /// stays closed until Open is called.
        /// </summary>
        public SerialPortChannel(string SerialPort)
        {
            // Create a new SerialPort object with default settings.
            _serialPort = new SerialPort(SerialPort, 115200);

            // Default parameters for IPv6 EPHY VM1E Adapter
            _serialPort.BaudRate     = 115200;
            _serialPort.Parity       = Parity.None;
            _serialPort.StopBits     = StopBits.One;
            _serialPort.Handshake    = Handshake.None;
            _serialPort.DataBits     = 8;
            // NewLine is used by WriteLine in OnSubmitLine, which appends CRLF, and by ReadLine in
            // the receive handler, which splits incoming data on it.
            _serialPort.NewLine      = "\r\n";
            _serialPort.DiscardNull  = false;
            _serialPort.RtsEnable    = true;
            // ReadLine throws TimeoutException after 1000 ms without a complete line, and the
            // receive handler treats that as the end of the current read loop.
            _serialPort.ReadTimeout  = 1000;

            // Subscribe to serial data received event
            _serialPort.DataReceived += new SerialDataReceivedEventHandler(_serialPort_DataReceived);
        }

        /// <summary>
        /// Opens the channel.
        /// </summary>
        public override void Open()
        {
            // Should not happen...
            if (_serialPort.IsOpen)
            {
                // If the port is already open, it is closed and the thread sleeps 2000 ms before
                // reopening, so the caller is blocked for at least two seconds in that case.
                Debug.WriteLine(String.Format("[{0}] Port {1} was already open. It will be closed and openned again.", this.GetType().FullName, _serialPort.PortName));
                _serialPort.Close();
                
                // Gets into race conditions...
                Thread.Sleep(2000);
            }

            // Only IOException and UnauthorizedAccessException are wrapped in ChannelException,
            // with the original kept as the inner exception; other exceptions from SerialPort.Open
            // reach the caller unchanged.
            try
            {
                Debug.WriteLine(String.Format("[{0}] Attempting to open {1}...", this.GetType().FullName, _serialPort.PortName));
                _serialPort.Open();
                Debug.WriteLine(String.Format("[{0}] Success openning port {1}.", this.GetType().FullName, _serialPort.PortName));
            }
            catch (System.IO.IOException ex)
            {
                throw new ChannelException("Unable to open the serial port. Check the inner exception for more details.", ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new ChannelException("Unable to open the serial port. Check the inner exception for more details.", ex);
            }
        }

        /// <summary>
        /// Closes the port.
        /// </summary>
        public override void Close()
        {
            // An IOException while closing is swallowed, so Close does not throw in that case.
            try
            {
                Debug.WriteLine(String.Format("[{0}] Attempting to close {1}...", this.GetType().FullName, _serialPort.PortName));
                _serialPort.Close();
                Debug.WriteLine(String.Format("[{0}] Success closing port {1}.", this.GetType().FullName, _serialPort.PortName));
            }
            catch (System.IO.IOException)
            {
                // Silly...
            }

        }

        #region Protected Methods implementattions
        /// <summary>
        /// Called by Channel.SubmitLine before LineSent is raised; WriteLine appends the CRLF
        /// NewLine, so the message goes out followed by CR LF.
        /// </summary>
        protected override void OnSubmitLine(string message)
        {
            
            Debug.WriteLine(String.Format("[{0}] Submitted '{1}'", this.GetType().FullName, message));
            _serialPort.WriteLine(message);
        }
        #endregion // Protected methods implementations

        #region Serial Port
        
        /// <summary>
        /// Only SerialData.Chars events are handled and an Eof event is ignored; the early return
        /// skips events that arrive after the port was closed.
        /// </summary>
        private void _serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (!_serialPort.IsOpen)
                return;

            // Look for data
            if (e.EventType == SerialData.Chars)
            {
                string line = string.Empty;

                // Lines are read while bytes remain buffered, so one event can deliver several
                // lines: for example, "a" CRLF "b" CRLF reach ReceiveLine as "a", then "b".
                do
                {
                    try
                    {
                        // If the event fires with nothing buffered, line stays empty, nothing is
                        // passed on and the loop ends.
                        if (_serialPort.BytesToRead > 0)
                        {
                            line = _serialPort.ReadLine();
                        }
                    }
                    catch (System.IO.IOException)
                    {
                        // Nothing...
                        line = string.Empty;
                        // An IO error or a ReadLine timeout ends the loop for this event without
                        // passing on a line.
                        break;
                    }
                    catch (TimeoutException)
                    {
                        line = string.Empty;
                        break;
                    }

                    // Empty lines, such as a bare CRLF, are dropped and never reach ReceiveLine.
                    if (line.Length > 0)
                    {
                        Debug.WriteLine(String.Format("[{0}] Received '{1}'", this.GetType().FullName, line));
                        // ReceiveLine runs synchronously on the port's event thread, which lets it
                        // set the Channel's blocker and release a SubmitRequest waiting on another
                        // thread.
                        ReceiveLine(line);
                    }
                } while(_serialPort.BytesToRead > 0);
            }
        }

        #endregion // Serial Port

        /// <summary>
        /// Gets an alist with the avauilable serial ports at the local machine.
        /// </summary>
        public static List<string> AvailableSerialPorts
        {
            get
            {
                // A new list is built from SerialPort.GetPortNames on every get, so callers'
                // changes to it do not affect later results.
                List<string> list = new List<string>();
                list.AddRange(System.IO.Ports.SerialPort.GetPortNames());

                return list;
            }
        }

        public string SerialPort
        {
            get
            {
                // Returns the SerialPort's PortName, as set by the constructor.
                return _serialPort.PortName;
            }
        }

        /// <summary>
        /// Replaces the base Dispose: the port is closed directly if open, bypassing Close and its
        /// logging, and the SerialPort is then disposed.
        /// </summary>
        public override void Dispose()
        {
            if (_serialPort.IsOpen)
                _serialPort.Close();

            _serialPort.Dispose();
        }

        public override object UnderlayingPort
        {
            // Exposes the SerialPort object itself, so callers can change its settings or state
            // outside this class.
            get { return _serialPort; }
        }
    }
}
