using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanraDex.API.Messaging.Recognizers;

namespace LanraDex.API.Messaging.Channels
{
    // Define LineReceived event handler.
    public delegate void LineReceivedEventHandler(object sender, LineReceivedEventArgs e);
    /// <summary>
    /// Raised after every line written through SubmitLine, including probe lines that expect no
    /// matched reply.
    /// </summary>
    public delegate void LineSentEventHandler(object sender, LineSubmittedEventArgs e);

    /// <summary>
    /// This abstract class implements the basic attributes for a communication channel between  the MPC and the MON.<br/>
    /// It may be used transparently for serial communication, TCP communication etc.
    /// </summary>
    public abstract class Channel : IDisposable
    {
        #region Properties and Private Members

        /// <summary>
        /// Enumeration of the channel states.
        /// </summary>
        private enum ChannelStates
        {
            Idle,
            BlockRequestSubmitted,
            BlockReading,
            BlockRequestDone,
            CommandSubmitted,
            CommandDone
        }

        /// <summary>
        /// Gets if the channel is open or closed.
        /// </summary>
        public abstract bool IsOpen { get; }

        /// <summary>
        /// Gets the underlaying port. For the serial port channel, it returns a
        /// pointer to the underlaying <see cref="System.IO.Ports.SerialPort"/> object.
        /// </summary>
        public abstract object UnderlayingPort { get; }

        /// <summary>
        /// Holds the state of the channel. The SubmitRequest methods only work
        /// in IDLE mode, otherwise they will throw a <see cref="ChannelException"/>
        /// </summary>
        private ChannelStates _channelState = ChannelStates.Idle;

        /// <summary>
        /// Holds the last line received from the MON.
        /// </summary>
        private string _lastLineReceived;

        /// <summary>
        /// Holds the last block received from the MON.
        /// </summary>
        private List<string> _lastBlockReceived;

        /// <summary>
        /// Hold the last submitted request.
        /// </summary>
        private string _submittedRequest;

        /// <summary>
        /// Blocks a line request until the specified event occurs.
        /// </summary>
        private AutoResetEvent _executionBlocker = new AutoResetEvent(false);

        /// <summary>
        /// Holds the active request recognizer. The active recognizier is set by each
        /// of the request submission methods.
        /// </summary>
        private ISingleLineRecognizer _activeSingleLineRecognizer;

        /// <summary>
        /// Holds the active block response recognizier. The active recognizier is set by each
        /// of the request submission methods.
        /// </summary>
        private IBulkResponseRecognizer _activeBlockResponseRecognizer;

        /// <summary>
        /// The channel timeout is the time the channel waits for a response.
        /// If it passes 10 seconds, the channel throws a <see cref="TimeoutException"/>.
        /// </summary>
        private int _channelTimeout = 10000;
        /// <summary>
        /// Milliseconds that SubmitRequest waits for a reply. The value is passed straight to
        /// WaitOne, so -1 waits forever and other negative values make WaitOne throw.
        /// </summary>
        public int ChannelTimeout
        {
            get { return _channelTimeout; }
            set { _channelTimeout = value; }
        }

        #endregion	// Properties and Private Members

        #region Events
        /// <summary>
        /// Occurs when a new line is received from the MON.
        /// </summary>
        /// <remarks>
        /// It occurs when a line is received, and it's not the result of a <see cref="SubmitRequest(string, ISingleLineRecognizer)"/>
        /// or <see cref="SubmitRequest(string, IBulkResponseRecognizer)"/> request.
        /// </remarks>
        public event LineReceivedEventHandler NotRequestedLineReceived;

        /// <summary>
        /// Occurs when a new line is submitted to the MON.
        /// </summary>
        public event LineSentEventHandler LineSent;
        #endregion // Events

        #region Public Methods
       
        /// <summary>
        /// Opens the channel.
        /// </summary>
        public abstract void Open();

        /// <summary>
        /// Closes the channel.
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// Submits a line request to the MON
        /// </summary>
        /// <param name="request"></param>
        public void SubmitLine(string request)
        {
            // The line is written before LineSent is raised, so a write that throws means the
            // event is never raised.
            OnSubmitLine(request);

            // Raise the line submitted event
            if (LineSent != null)
            {
                LineSubmittedEventArgs args = new LineSubmittedEventArgs(request);
                LineSent(this, args);
            }
        }

        /// <summary>
        /// Sends a single line request to the MON through the channel.<br/>The channel waits for the response at most <see cref="ChannelTimeout"/> milliseconds.<br/>
        /// If the response timeout expires, this method throws a <see cref="TimeoutException"/>.
        /// </summary>
        /// <param name="request">Request to be sent. Should end with \r\n</param>
        /// <returns>The line received.</returns>
        public string SubmitRequest(string request, ISingleLineRecognizer recognizer)
        {
            // channel busy!
            if (_channelState != ChannelStates.Idle)
                throw new ChannelException("The channel is busy");

            // The state is set before the line is written so that a reply arriving on the receive
            // thread straight away is still matched.
            _channelState = ChannelStates.CommandSubmitted;    // non-blocking call
            _submittedRequest = request;
            _activeSingleLineRecognizer = recognizer;

            // Submits the request. Could be any class...
            try
            {
                SubmitLine(request);
            }
            catch
            {
                _channelState = ChannelStates.Idle;
                throw;
            }

            // Waits until the response is got or timeout happens
            bool successful = _executionBlocker.WaitOne(ChannelTimeout, false);

            // On timeout the state returns to Idle. A reply that arrives later is then reported as
            // unrequested and never sets the blocker.
            if (!successful)
            {
                // Timeout expired
                this._channelState = ChannelStates.Idle;
                throw new TimeoutException();
            }

            // Read only after the blocker has been released, so it holds the line that ReceiveLine
            // stored for this request.
            string returnValue = _lastLineReceived;

            _channelState = ChannelStates.Idle;

            return returnValue;
        }

        /// <summary>
        /// Sends a bulk request to the MON through the channel.<br/>The channel waits for the response at most <see cref="ChannelTimeout"/> milliseconds.<br/>
        /// If the response timeout expires, this method throws a <see cref="TimeoutException"/>.
        /// </summary>
        /// <param name="request">Request to be sent. Should end with \r\n</param>
        /// <returns>A collection of strings.</returns>
        public List<string> SubmitRequest(string request, IBulkResponseRecognizer recognizer)
        {
            if (_channelState != ChannelStates.Idle)
                throw new ChannelException("The channel is busy");

            // All request state is set up before the state changes. ReceiveLine only reads the
            // recognizer and the list once the state leaves Idle.
            _submittedRequest = request;
            _activeBlockResponseRecognizer = recognizer;
            // A fresh list is made for each request, so the caller owns the list it gets back and
            // later requests never change it.
            _lastBlockReceived = new List<string>();
            _channelState = ChannelStates.BlockRequestSubmitted;   // non-blocking call

            // Submits the request. Could be any class...
            try
            {
                SubmitLine(request);
            }
            catch
            {
                _channelState = ChannelStates.Idle;
                throw;
            }

            // Waits until the response is got or timeout happens
            bool successful = _executionBlocker.WaitOne(ChannelTimeout, false);

            if (!successful)
            {
                // Timeout expired
                this._channelState = ChannelStates.Idle;
                throw new TimeoutException();
            }

            // An end line is enough to release the caller, so the list may hold only that line if
            // no start line was ever seen.
            List<string> returnValue = _lastBlockReceived;

            _channelState = ChannelStates.Idle;

            return returnValue;
        }

        /// <summary>
        /// Called from the receiving thread. It either matches the line against the pending request
        /// or raises NotRequestedLineReceived.
        /// </summary>
        protected void ReceiveLine(string line)
        {
            bool requestMatched = false;

            // CommandSubmitted state first, 'cause in the IsEndOfBulk or IsStartOfBulk something could fail first
            // and put the state into Idle.
            if (_channelState == ChannelStates.CommandSubmitted)
            {
                // The recognizer is only used while a single-line request is pending, so a null
                // recognizer fails only then.
                if (_activeSingleLineRecognizer.IsAnswerOnRequest(_submittedRequest, line))
                {
                    _lastLineReceived = line;
                    _channelState = ChannelStates.CommandDone;

                    // Releases the waiting request
                    _executionBlocker.Set();

                    requestMatched = true;
                }
            }

            // The end check runs before the start and part checks. A line that matches both the
            // start and part checks is added to the list once for each match.
            if (_channelState == ChannelStates.BlockRequestSubmitted ||
                _channelState == ChannelStates.BlockReading)
            {
                bool blockEnded = false;

                if (_activeBlockResponseRecognizer.IsEndOfBulkResponse(_submittedRequest, line))
                {
                    _lastBlockReceived.Add(line);
                    // Once the block has ended the later checks in this call are skipped, so a
                    // line matching end and start or part is not added twice.
                    _channelState = ChannelStates.BlockRequestDone;
                    blockEnded = true;

                    // Releases the waiting request
                    _executionBlocker.Set();

                    requestMatched = true;
                }

                else if (_activeBlockResponseRecognizer.IsStartOfBulkResponse(_submittedRequest, line))
                {
                    _lastBlockReceived.Add(line);
                    _channelState = ChannelStates.BlockReading;

                    requestMatched = true;
                }

                if (!blockEnded && _activeBlockResponseRecognizer.IsPartOfBulkResponse(_submittedRequest, line))
                {
                    // getting data!
                    _lastBlockReceived.Add(line);

                    requestMatched = true;
                }
            }

            if (!requestMatched)
            {
                // Not the response from a submitted request. Let's fire an event.
                if (NotRequestedLineReceived != null)
                {
                    // The handler runs on a pool thread so it cannot block the receive loop. As a
                    // result, unrequested lines can reach handlers out of order.
                    Task.Factory.StartNew(
                        () => NotRequestedLineReceived(this, new LineReceivedEventArgs(line))
                    );
                }
            }
        }
        #endregion // Public Methods
        #region System.IDisposable Members

        // This code added to correctly implement the disposable pattern.
        public virtual void Dispose()
        {
            // Only the open check happens here. SerialPortChannel overrides this method to also
            // dispose the port.
            if (IsOpen)
                Close();
        }

        #endregion // System.IDisposable Members

        protected abstract void OnSubmitLine(string line);
    }
}
