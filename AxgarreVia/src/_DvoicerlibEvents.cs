/*
 * Turns callbacks on the garreVia._DvoicerlibEvents interface into .NET-style notifications on an
 * Axvoicerlib owner. A single AxvoicerlibEventMulticaster holds a reference to that owner. Each
 * interface method copies its raw arguments into a small event object named after the callback. It
 * then passes that object to the owner's matching RaiseOnOn method, with the owner as the sender.
 * The event classes only carry data: public fields set once by their constructors. The delegates
 * at the end give the handler signature (object sender, event object) that code subscribing to
 * these notifications must match.
 */
using System;
using System.Runtime.InteropServices;
using AxHost = System.Windows.Forms.AxHost;

namespace AxgarreVia {
	//===============================================
	// Summary for the AxvoicerlibEventMulticaster class
	//===============================================
	// WARNING: DO NOT MODIFY the contents of this file - it is machine generated

	[ClassInterface(ClassInterfaceType.None)]
	public class AxvoicerlibEventMulticaster: garreVia._DvoicerlibEvents {
		/// <summary>
		/// The owner that every callback forwards to. It is set once in the constructor and never
		/// reassigned, so one multicaster serves exactly one owner for its whole life. It is also
		/// passed as the sender, so handlers see the owner, not the multicaster, as the source.
		/// </summary>
		private Axvoicerlib parent;

		/// <summary>
		/// There is no null check, so the argument must be non-null; otherwise the constructor
		/// succeeds but the first callback throws NullReferenceException when it dereferences
		/// parent.
		/// </summary>
		public AxvoicerlibEventMulticaster( Axvoicerlib parent ) {
			this.parent = parent;
		}

		// _DvoicerlibEvents

		public virtual void OnFlashDetected(System.Int16 port) {
			// This is the pattern every method below follows: build one event object from the
			// arguments exactly as received, then hand it to the owner. No argument is checked,
			// converted or filtered here, so a port value of -1 or 32767 reaches handlers
			// unchanged.
			_DvoicerlibEvents_OnFlashDetectedEvent e = new _DvoicerlibEvents_OnFlashDetectedEvent(port);
			// The first argument is the owner itself rather than this, so subscribers that compare
			// or cast sender get the owner.
			parent.RaiseOnOnFlashDetected(parent, e);
		}

		public virtual void OnGSMTimeout(System.Int16 port, System.Int16 state) {
			// Two-value callbacks keep their argument order in the constructor: OnGSMTimeout(2, 7)
			// yields e.port = 2 and e.state = 7.
			_DvoicerlibEvents_OnGSMTimeoutEvent e = new _DvoicerlibEvents_OnGSMTimeoutEvent(port, state);
			parent.RaiseOnOnGSMTimeout(parent, e);
		}

		public virtual void OnGSMMessage(System.Int16 port, System.Int16 state) {
			_DvoicerlibEvents_OnGSMMessageEvent e = new _DvoicerlibEvents_OnGSMMessageEvent(port, state);
			parent.RaiseOnOnGSMMessage(parent, e);
		}

		public virtual void OnGSMSMSSent(System.Int16 port) {
			_DvoicerlibEvents_OnGSMSMSSentEvent e = new _DvoicerlibEvents_OnGSMSMSSentEvent(port);
			parent.RaiseOnOnGSMSMSSent(parent, e);
		}

		public virtual void OnGSMError(System.Int16 port, System.Int16 state) {
			// The state code is passed through raw; nothing here maps it to a message or raises an
			// exception on an error value.
			_DvoicerlibEvents_OnGSMErrorEvent e = new _DvoicerlibEvents_OnGSMErrorEvent(port, state);
			parent.RaiseOnOnGSMError(parent, e);
		}

		public virtual void OnGSMSMSReceived(System.Int16 port) {
			_DvoicerlibEvents_OnGSMSMSReceivedEvent e = new _DvoicerlibEvents_OnGSMSMSReceivedEvent(port);
			parent.RaiseOnOnGSMSMSReceived(parent, e);
		}

		public virtual void OnGSMReady(System.Int16 port, System.Int16 state) {
			// Because the method is virtual, a subclass can override it to inspect or drop a ready
			// notification before it reaches the owner, for example by not calling the base
			// method.
			_DvoicerlibEvents_OnGSMReadyEvent e = new _DvoicerlibEvents_OnGSMReadyEvent(port, state);
			parent.RaiseOnOnGSMReady(parent, e);
		}

		public virtual void OnGSMSignalQuality(System.Int16 port) {
			_DvoicerlibEvents_OnGSMSignalQualityEvent e = new _DvoicerlibEvents_OnGSMSignalQualityEvent(port);
			parent.RaiseOnOnGSMSignalQuality(parent, e);
		}

		public virtual void OnGSMReturnOK(System.Int16 port, System.Int16 state) {
			_DvoicerlibEvents_OnGSMReturnOKEvent e = new _DvoicerlibEvents_OnGSMReturnOKEvent(port, state);
			parent.RaiseOnOnGSMReturnOK(parent, e);
		}

		public virtual void OnGSMOtherCall(System.Int16 port) {
			_DvoicerlibEvents_OnGSMOtherCallEvent e = new _DvoicerlibEvents_OnGSMOtherCallEvent(port);
			parent.RaiseOnOnGSMOtherCall(parent, e);
		}

		public virtual void OnGSMMemory(System.Int16 port) {
			_DvoicerlibEvents_OnGSMMemoryEvent e = new _DvoicerlibEvents_OnGSMMemoryEvent(port);
			parent.RaiseOnOnGSMMemory(parent, e);
		}

		public virtual void OnGSMMemoryFull(System.Int16 port) {
			_DvoicerlibEvents_OnGSMMemoryFullEvent e = new _DvoicerlibEvents_OnGSMMemoryFullEvent(port);
			parent.RaiseOnOnGSMMemoryFull(parent, e);
		}

		public virtual void OnCallProgressTimeout(System.Int16 port) {
			// A timeout here is reported only as an event object; this method does not retry, hang
			// up or change any state of its own.
			_DvoicerlibEvents_OnCallProgressTimeoutEvent e = new _DvoicerlibEvents_OnCallProgressTimeoutEvent(port);
			parent.RaiseOnOnCallProgressTimeout(parent, e);
		}

		public virtual void OnMailBoxDetected(System.Int16 port, System.Int16 state) {
			_DvoicerlibEvents_OnMailBoxDetectedEvent e = new _DvoicerlibEvents_OnMailBoxDetectedEvent(port, state);
			parent.RaiseOnOnMailBoxDetected(parent, e);
		}

		public virtual void OnGSMSIM(System.Int16 port, System.Int16 state) {
			_DvoicerlibEvents_OnGSMSIMEvent e = new _DvoicerlibEvents_OnGSMSIMEvent(port, state);
			parent.RaiseOnOnGSMSIM(parent, e);
		}

		public virtual void OnGSMSMSConfirmation(System.Int16 port) {
			_DvoicerlibEvents_OnGSMSMSConfirmationEvent e = new _DvoicerlibEvents_OnGSMSMSConfirmationEvent(port);
			parent.RaiseOnOnGSMSMSConfirmation(parent, e);
		}

		public virtual void OnChannel(System.Int16 oldPort, System.Int16 newPort) {
			// Unlike most callbacks, this one carries two port numbers instead of a port and a
			// status; OnChannel(3, 5) produces e.oldPort = 3 and e.newPort = 5.
			_DvoicerlibEvents_OnChannelEvent e = new _DvoicerlibEvents_OnChannelEvent(oldPort, newPort);
			parent.RaiseOnOnChannel(parent, e);
		}

		public virtual void OnNameID(System.Int16 port, System.String name) {
			// The string reference is stored as received, with no null or empty check, so handlers
			// must cope with whatever text the caller supplies, including null.
			_DvoicerlibEvents_OnNameIDEvent e = new _DvoicerlibEvents_OnNameIDEvent(port, name);
			parent.RaiseOnOnNameID(parent, e);
		}

		public virtual void OnText(System.Int16 port) {
			_DvoicerlibEvents_OnTextEvent e = new _DvoicerlibEvents_OnTextEvent(port);
			parent.RaiseOnOnText(parent, e);
		}

		public virtual void OnReverseCharging(System.Int16 port) {
			_DvoicerlibEvents_OnReverseChargingEvent e = new _DvoicerlibEvents_OnReverseChargingEvent(port);
			parent.RaiseOnOnReverseCharging(parent, e);
		}

		public virtual void OnErrorNodeConfig(System.Int16 card, System.Int16 span, System.Int16 alarmCode, System.Int16 alarmData) {
			// Hardware-level callbacks are keyed by card and span instead of a port, so handlers
			// for these events cannot rely on a port field.
			_DvoicerlibEvents_OnErrorNodeConfigEvent e = new _DvoicerlibEvents_OnErrorNodeConfigEvent(card, span, alarmCode, alarmData);
			parent.RaiseOnOnErrorNodeConfig(parent, e);
		}

		public virtual void OnISDNError(System.Int16 card, System.Int16 span, System.Int16 code) {
			// Three values, card, span and code, are copied in that order; OnISDNError(1, 0, 34)
			// gives e.card = 1, e.span = 0, e.code = 34.
			_DvoicerlibEvents_OnISDNErrorEvent e = new _DvoicerlibEvents_OnISDNErrorEvent(card, span, code);
			parent.RaiseOnOnISDNError(parent, e);
		}

		public virtual void OnAfterHangUp(System.Int16 port) {
			_DvoicerlibEvents_OnAfterHangUpEvent e = new _DvoicerlibEvents_OnAfterHangUpEvent(port);
			parent.RaiseOnOnAfterHangUp(parent, e);
		}

		public virtual void OnAfterPickup(System.Int16 port) {
			_DvoicerlibEvents_OnAfterPickupEvent e = new _DvoicerlibEvents_OnAfterPickupEvent(port);
			parent.RaiseOnOnAfterPickup(parent, e);
		}

		public virtual void OnBusyDetected(System.Int16 port) {
			_DvoicerlibEvents_OnBusyDetectedEvent e = new _DvoicerlibEvents_OnBusyDetectedEvent(port);
			parent.RaiseOnOnBusyDetected(parent, e);
		}

		public virtual void OnAfterDial(System.Int16 port) {
			_DvoicerlibEvents_OnAfterDialEvent e = new _DvoicerlibEvents_OnAfterDialEvent(port);
			parent.RaiseOnOnAfterDial(parent, e);
		}

		public virtual void OnRingDetected(System.Int16 port) {
			_DvoicerlibEvents_OnRingDetectedEvent e = new _DvoicerlibEvents_OnRingDetectedEvent(port);
			parent.RaiseOnOnRingDetected(parent, e);
		}

		public virtual void OnLineReady(System.Int16 port) {
			_DvoicerlibEvents_OnLineReadyEvent e = new _DvoicerlibEvents_OnLineReadyEvent(port);
			parent.RaiseOnOnLineReady(parent, e);
		}

		public virtual void OnLineOff(System.Int16 port) {
			_DvoicerlibEvents_OnLineOffEvent e = new _DvoicerlibEvents_OnLineOffEvent(port);
			parent.RaiseOnOnLineOff(parent, e);
		}

		public virtual void OnCalling(System.Int16 port) {
			_DvoicerlibEvents_OnCallingEvent e = new _DvoicerlibEvents_OnCallingEvent(port);
			parent.RaiseOnOnCalling(parent, e);
		}

		public virtual void OnDialToneDetected(System.Int16 port) {
			_DvoicerlibEvents_OnDialToneDetectedEvent e = new _DvoicerlibEvents_OnDialToneDetectedEvent(port);
			parent.RaiseOnOnDialToneDetected(parent, e);
		}

		public virtual void OnDigitDetected(System.Int16 port, System.Int16 digit) {
			// The digit arrives as Int16, not as a character, and is forwarded without conversion;
			// any mapping to a keypad symbol is left to the handler.
			_DvoicerlibEvents_OnDigitDetectedEvent e = new _DvoicerlibEvents_OnDigitDetectedEvent(port, digit);
			parent.RaiseOnOnDigitDetected(parent, e);
		}

		public virtual void OnAnswerDetected(System.Int16 port, System.Int16 answerType) {
			_DvoicerlibEvents_OnAnswerDetectedEvent e = new _DvoicerlibEvents_OnAnswerDetectedEvent(port, answerType);
			parent.RaiseOnOnAnswerDetected(parent, e);
		}

		public virtual void OnDigitsReceived(System.Int16 port, System.Int16 status) {
			_DvoicerlibEvents_OnDigitsReceivedEvent e = new _DvoicerlibEvents_OnDigitsReceivedEvent(port, status);
			parent.RaiseOnOnDigitsReceived(parent, e);
		}

		public virtual void OnFaxDetected(System.Int16 port) {
			_DvoicerlibEvents_OnFaxDetectedEvent e = new _DvoicerlibEvents_OnFaxDetectedEvent(port);
			parent.RaiseOnOnFaxDetected(parent, e);
		}

		public virtual void OnAfterFlash(System.Int16 port) {
			_DvoicerlibEvents_OnAfterFlashEvent e = new _DvoicerlibEvents_OnAfterFlashEvent(port);
			parent.RaiseOnOnAfterFlash(parent, e);
		}

		public virtual void OnPlayStop(System.Int16 port, System.Int16 stopStatus) {
			// Both values are forwarded as received; this method neither interprets stopStatus nor
			// tracks whether a matching OnPlayStart came first.
			_DvoicerlibEvents_OnPlayStopEvent e = new _DvoicerlibEvents_OnPlayStopEvent(port, stopStatus);
			parent.RaiseOnOnPlayStop(parent, e);
		}

		public virtual void OnE1StateChange(System.Int16 port, System.Int16 state) {
			_DvoicerlibEvents_OnE1StateChangeEvent e = new _DvoicerlibEvents_OnE1StateChangeEvent(port, state);
			parent.RaiseOnOnE1StateChange(parent, e);
		}

		public virtual void OnE1GroupB(System.Int16 port, System.Int16 value) {
			_DvoicerlibEvents_OnE1GroupBEvent e = new _DvoicerlibEvents_OnE1GroupBEvent(port, value);
			parent.RaiseOnOnE1GroupB(parent, e);
		}

		public virtual void OnPlayStart(System.Int16 port) {
			_DvoicerlibEvents_OnPlayStartEvent e = new _DvoicerlibEvents_OnPlayStartEvent(port);
			parent.RaiseOnOnPlayStart(parent, e);
		}

		public virtual void OnMenu(System.Int16 port, System.String optionSelected, System.Int16 status) {
			// Menu results combine a string and a status. Both are stored untouched, so an empty
			// or null optionSelected still reaches the handler along with whatever status
			// accompanied it.
			_DvoicerlibEvents_OnMenuEvent e = new _DvoicerlibEvents_OnMenuEvent(port, optionSelected, status);
			parent.RaiseOnOnMenu(parent, e);
		}

		public virtual void OnPrompt(System.Int16 port, System.String value, System.Int16 status) {
			// Same shape as the menu callback: port, then the entered text, then a status, copied
			// into the event object in that order.
			_DvoicerlibEvents_OnPromptEvent e = new _DvoicerlibEvents_OnPromptEvent(port, value, status);
			parent.RaiseOnOnPrompt(parent, e);
		}

		public virtual void OnR2Received(System.Int16 port, System.Int16 signal) {
			_DvoicerlibEvents_OnR2ReceivedEvent e = new _DvoicerlibEvents_OnR2ReceivedEvent(port, signal);
			parent.RaiseOnOnR2Received(parent, e);
		}

		public virtual void OnCallerID(System.Int16 port, System.String number) {
			// The number is kept as a string, so leading zeros or symbols in it survive to the
			// handler.
			_DvoicerlibEvents_OnCallerIDEvent e = new _DvoicerlibEvents_OnCallerIDEvent(port, number);
			parent.RaiseOnOnCallerID(parent, e);
		}

		public virtual void OnRecordStart(System.Int16 port) {
			_DvoicerlibEvents_OnRecordStartEvent e = new _DvoicerlibEvents_OnRecordStartEvent(port);
			parent.RaiseOnOnRecordStart(parent, e);
		}

		public virtual void OnRecordStop(System.Int16 port, System.Int16 stopStatus) {
			_DvoicerlibEvents_OnRecordStopEvent e = new _DvoicerlibEvents_OnRecordStopEvent(port, stopStatus);
			parent.RaiseOnOnRecordStop(parent, e);
		}

		public virtual void OnRecording(System.Int16 port, System.Int32 elapsedTime) {
			// This is the only callback with an Int32 argument. Its elapsedTime can therefore
			// exceed 32767, for example 40000, which would not fit in the Int16 fields used
			// elsewhere.
			_DvoicerlibEvents_OnRecordingEvent e = new _DvoicerlibEvents_OnRecordingEvent(port, elapsedTime);
			parent.RaiseOnOnRecording(parent, e);
		}

		public virtual void OnCallStateChange(System.Int16 port, System.Int16 status) {
			_DvoicerlibEvents_OnCallStateChangeEvent e = new _DvoicerlibEvents_OnCallStateChangeEvent(port, status);
			parent.RaiseOnOnCallStateChange(parent, e);
		}

		public virtual void OnAfterMakeCall(System.Int16 port, System.Int16 status) {
			_DvoicerlibEvents_OnAfterMakeCallEvent e = new _DvoicerlibEvents_OnAfterMakeCallEvent(port, status);
			parent.RaiseOnOnAfterMakeCall(parent, e);
		}

		public virtual void OnLoggerEvent(System.Int16 port, System.Int16 loggerStatus) {
			// The event class name repeats Event because the callback itself is named
			// OnLoggerEvent and the generated suffix is appended to it.
			_DvoicerlibEvents_OnLoggerEventEvent e = new _DvoicerlibEvents_OnLoggerEventEvent(port, loggerStatus);
			parent.RaiseOnOnLoggerEvent(parent, e);
		}

		public virtual void OnE1Alarm(System.Int16 card, System.Int16 e1Id, System.Int16 alarmCode, System.Int16 alarmData) {
			// The four values are copied in order: card, e1Id, alarmCode, alarmData. OnE1Alarm(0,
			// 1, 5, 9) gives e.card = 0, e.e1Id = 1, e.alarmCode = 5, e.alarmData = 9.
			_DvoicerlibEvents_OnE1AlarmEvent e = new _DvoicerlibEvents_OnE1AlarmEvent(card, e1Id, alarmCode, alarmData);
			parent.RaiseOnOnE1Alarm(parent, e);
		}

		public virtual void OnErrorDetected(System.Int16 card, System.Int16 errorCode) {
			// A card-level error carries only the card and the code, with no span or port.
			_DvoicerlibEvents_OnErrorDetectedEvent e = new _DvoicerlibEvents_OnErrorDetectedEvent(card, errorCode);
			parent.RaiseOnOnErrorDetected(parent, e);
		}

		public virtual void OnE1FramerResponse(System.Int16 card, System.Int16 data1, System.Int16 data2) {
			// data1 and data2 are opaque values forwarded in order; nothing in this method gives
			// them meaning.
			_DvoicerlibEvents_OnE1FramerResponseEvent e = new _DvoicerlibEvents_OnE1FramerResponseEvent(card, data1, data2);
			parent.RaiseOnOnE1FramerResponse(parent, e);
		}

		public virtual void OnAudioSignalDetected(System.Int16 port, System.Int16 signalCode) {
			_DvoicerlibEvents_OnAudioSignalDetectedEvent e = new _DvoicerlibEvents_OnAudioSignalDetectedEvent(port, signalCode);
			parent.RaiseOnOnAudioSignalDetected(parent, e);
		}

		public virtual void OnSilenceDetected(System.Int16 port, System.Int16 state) {
			// This is the last forwarding method, and it follows the same build-then-raise pattern
			// as the rest; a new callback added to the interface needs a matching method, event
			// class and owner raise method in this style.
			_DvoicerlibEvents_OnSilenceDetectedEvent e = new _DvoicerlibEvents_OnSilenceDetectedEvent(port, state);
			parent.RaiseOnOnSilenceDetected(parent, e);
		}

	}

	/// <summary>
	/// Event payloads are plain classes that do not derive from EventArgs. Their fields are public
	/// and writable, so any code holding the instance, including a handler, can change the values
	/// after construction.
	/// </summary>
	public class _DvoicerlibEvents_OnFlashDetectedEvent {
		/// <summary>
		/// Int16 limits every port field to the range -32768 to 32767.
		/// </summary>
		public System.Int16 port;
		public _DvoicerlibEvents_OnFlashDetectedEvent(System.Int16 port) {
			this.port = port;
		}
	}

	/// <summary>
	/// Payload for a callback with two values. Its fields are named port and state, matching the
	/// constructor arguments one to one.
	/// </summary>
	public class _DvoicerlibEvents_OnGSMTimeoutEvent {
		public System.Int16 port;
		public System.Int16 state;
		public _DvoicerlibEvents_OnGSMTimeoutEvent(System.Int16 port, System.Int16 state) {
			this.port = port;
			this.state = state;
		}
	}

	public class _DvoicerlibEvents_OnGSMMessageEvent {
		public System.Int16 port;
		public System.Int16 state;
		public _DvoicerlibEvents_OnGSMMessageEvent(System.Int16 port, System.Int16 state) {
			this.port = port;
			this.state = state;
		}
	}

	/// <summary>
	/// A payload with a port only: the callback reports that something happened on a port with no
	/// further code.
	/// </summary>
	public class _DvoicerlibEvents_OnGSMSMSSentEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnGSMSMSSentEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnGSMErrorEvent {
		public System.Int16 port;
		public System.Int16 state;
		public _DvoicerlibEvents_OnGSMErrorEvent(System.Int16 port, System.Int16 state) {
			this.port = port;
			this.state = state;
		}
	}

	public class _DvoicerlibEvents_OnGSMSMSReceivedEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnGSMSMSReceivedEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnGSMReadyEvent {
		public System.Int16 port;
		public System.Int16 state;
		public _DvoicerlibEvents_OnGSMReadyEvent(System.Int16 port, System.Int16 state) {
			this.port = port;
			this.state = state;
		}
	}

	public class _DvoicerlibEvents_OnGSMSignalQualityEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnGSMSignalQualityEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnGSMReturnOKEvent {
		public System.Int16 port;
		public System.Int16 state;
		public _DvoicerlibEvents_OnGSMReturnOKEvent(System.Int16 port, System.Int16 state) {
			this.port = port;
			this.state = state;
		}
	}

	public class _DvoicerlibEvents_OnGSMOtherCallEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnGSMOtherCallEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnGSMMemoryEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnGSMMemoryEvent(System.Int16 port) {
			this.port = port;
		}
	}

	/// <summary>
	/// Only the port is recorded, so a handler cannot tell from this object which memory or how
	/// full it is.
	/// </summary>
	public class _DvoicerlibEvents_OnGSMMemoryFullEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnGSMMemoryFullEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnCallProgressTimeoutEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnCallProgressTimeoutEvent(System.Int16 port) {
			this.port = port;
		}
	}

	/// <summary>
	/// The state field is stored as an opaque Int16 here; its meaning is left to the callback's
	/// source and the handler.
	/// </summary>
	public class _DvoicerlibEvents_OnMailBoxDetectedEvent {
		public System.Int16 port;
		public System.Int16 state;
		public _DvoicerlibEvents_OnMailBoxDetectedEvent(System.Int16 port, System.Int16 state) {
			this.port = port;
			this.state = state;
		}
	}

	public class _DvoicerlibEvents_OnGSMSIMEvent {
		public System.Int16 port;
		public System.Int16 state;
		public _DvoicerlibEvents_OnGSMSIMEvent(System.Int16 port, System.Int16 state) {
			this.port = port;
			this.state = state;
		}
	}

	public class _DvoicerlibEvents_OnGSMSMSConfirmationEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnGSMSMSConfirmationEvent(System.Int16 port) {
			this.port = port;
		}
	}

	/// <summary>
	/// This is the only payload whose two fields are both port numbers. Code that reads e.port
	/// generically will not find one here.
	/// </summary>
	public class _DvoicerlibEvents_OnChannelEvent {
		public System.Int16 oldPort;
		public System.Int16 newPort;
		public _DvoicerlibEvents_OnChannelEvent(System.Int16 oldPort, System.Int16 newPort) {
			this.oldPort = oldPort;
			this.newPort = newPort;
		}
	}

	/// <summary>
	/// The name field holds the exact string reference received; no trimming or copying is done.
	/// </summary>
	public class _DvoicerlibEvents_OnNameIDEvent {
		public System.Int16 port;
		public System.String name;
		public _DvoicerlibEvents_OnNameIDEvent(System.Int16 port, System.String name) {
			this.port = port;
			this.name = name;
		}
	}

	public class _DvoicerlibEvents_OnTextEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnTextEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnReverseChargingEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnReverseChargingEvent(System.Int16 port) {
			this.port = port;
		}
	}

	/// <summary>
	/// A payload keyed by hardware coordinates rather than a port. card and span locate the source,
	/// and alarmCode and alarmData describe the alarm as raw numbers.
	/// </summary>
	public class _DvoicerlibEvents_OnErrorNodeConfigEvent {
		public System.Int16 card;
		public System.Int16 span;
		public System.Int16 alarmCode;
		public System.Int16 alarmData;
		public _DvoicerlibEvents_OnErrorNodeConfigEvent(System.Int16 card, System.Int16 span, System.Int16 alarmCode, System.Int16 alarmData) {
			this.card = card;
			this.span = span;
			this.alarmCode = alarmCode;
			this.alarmData = alarmData;
		}
	}

	/// <summary>
	/// Same card and span keys as the node-config error, but with a single code field instead of an
	/// alarm code and data pair.
	/// </summary>
	public class _DvoicerlibEvents_OnISDNErrorEvent {
		public System.Int16 card;
		public System.Int16 span;
		public System.Int16 code;
		public _DvoicerlibEvents_OnISDNErrorEvent(System.Int16 card, System.Int16 span, System.Int16 code) {
			this.card = card;
			this.span = span;
			this.code = code;
		}
	}

	public class _DvoicerlibEvents_OnAfterHangUpEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnAfterHangUpEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnAfterPickupEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnAfterPickupEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnBusyDetectedEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnBusyDetectedEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnAfterDialEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnAfterDialEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnRingDetectedEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnRingDetectedEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnLineReadyEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnLineReadyEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnLineOffEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnLineOffEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnCallingEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnCallingEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnDialToneDetectedEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnDialToneDetectedEvent(System.Int16 port) {
			this.port = port;
		}
	}

	/// <summary>
	/// digit is numeric. A handler that wants text must convert it itself, for example by looking
	/// it up in its own table.
	/// </summary>
	public class _DvoicerlibEvents_OnDigitDetectedEvent {
		public System.Int16 port;
		public System.Int16 digit;
		public _DvoicerlibEvents_OnDigitDetectedEvent(System.Int16 port, System.Int16 digit) {
			this.port = port;
			this.digit = digit;
		}
	}

	/// <summary>
	/// answerType is carried as a raw Int16 with no enum mapping in this type.
	/// </summary>
	public class _DvoicerlibEvents_OnAnswerDetectedEvent {
		public System.Int16 port;
		public System.Int16 answerType;
		public _DvoicerlibEvents_OnAnswerDetectedEvent(System.Int16 port, System.Int16 answerType) {
			this.port = port;
			this.answerType = answerType;
		}
	}

	public class _DvoicerlibEvents_OnDigitsReceivedEvent {
		public System.Int16 port;
		public System.Int16 status;
		public _DvoicerlibEvents_OnDigitsReceivedEvent(System.Int16 port, System.Int16 status) {
			this.port = port;
			this.status = status;
		}
	}

	public class _DvoicerlibEvents_OnFaxDetectedEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnFaxDetectedEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnAfterFlashEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnAfterFlashEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnPlayStopEvent {
		public System.Int16 port;
		public System.Int16 stopStatus;
		public _DvoicerlibEvents_OnPlayStopEvent(System.Int16 port, System.Int16 stopStatus) {
			this.port = port;
			this.stopStatus = stopStatus;
		}
	}

	public class _DvoicerlibEvents_OnE1StateChangeEvent {
		public System.Int16 port;
		public System.Int16 state;
		public _DvoicerlibEvents_OnE1StateChangeEvent(System.Int16 port, System.Int16 state) {
			this.port = port;
			this.state = state;
		}
	}

	/// <summary>
	/// The field named value shares its name with the C# contextual keyword; that is legal as a
	/// field name, and the constructor assigns it through this.value.
	/// </summary>
	public class _DvoicerlibEvents_OnE1GroupBEvent {
		public System.Int16 port;
		public System.Int16 value;
		public _DvoicerlibEvents_OnE1GroupBEvent(System.Int16 port, System.Int16 value) {
			this.port = port;
			this.value = value;
		}
	}

	public class _DvoicerlibEvents_OnPlayStartEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnPlayStartEvent(System.Int16 port) {
			this.port = port;
		}
	}

	/// <summary>
	/// Holds two distinct kinds of result: the optionSelected text and a numeric status. A handler
	/// may need both to tell a valid choice from a timeout or error status.
	/// </summary>
	public class _DvoicerlibEvents_OnMenuEvent {
		public System.Int16 port;
		public System.String optionSelected;
		public System.Int16 status;
		public _DvoicerlibEvents_OnMenuEvent(System.Int16 port, System.String optionSelected, System.Int16 status) {
			this.port = port;
			this.optionSelected = optionSelected;
			this.status = status;
		}
	}

	/// <summary>
	/// Same layout as the menu payload, with the entered text in a field named value.
	/// </summary>
	public class _DvoicerlibEvents_OnPromptEvent {
		public System.Int16 port;
		public System.String value;
		public System.Int16 status;
		public _DvoicerlibEvents_OnPromptEvent(System.Int16 port, System.String value, System.Int16 status) {
			this.port = port;
			this.value = value;
			this.status = status;
		}
	}

	public class _DvoicerlibEvents_OnR2ReceivedEvent {
		public System.Int16 port;
		public System.Int16 signal;
		public _DvoicerlibEvents_OnR2ReceivedEvent(System.Int16 port, System.Int16 signal) {
			this.port = port;
			this.signal = signal;
		}
	}

	/// <summary>
	/// The number is kept as text so its exact characters reach the handler.
	/// </summary>
	public class _DvoicerlibEvents_OnCallerIDEvent {
		public System.Int16 port;
		public System.String number;
		public _DvoicerlibEvents_OnCallerIDEvent(System.Int16 port, System.String number) {
			this.port = port;
			this.number = number;
		}
	}

	public class _DvoicerlibEvents_OnRecordStartEvent {
		public System.Int16 port;
		public _DvoicerlibEvents_OnRecordStartEvent(System.Int16 port) {
			this.port = port;
		}
	}

	public class _DvoicerlibEvents_OnRecordStopEvent {
		public System.Int16 port;
		public System.Int16 stopStatus;
		public _DvoicerlibEvents_OnRecordStopEvent(System.Int16 port, System.Int16 stopStatus) {
			this.port = port;
			this.stopStatus = stopStatus;
		}
	}

	/// <summary>
	/// elapsedTime is Int32, so values up to 2147483647 fit; the port stays Int16 like everywhere
	/// else.
	/// </summary>
	public class _DvoicerlibEvents_OnRecordingEvent {
		public System.Int16 port;
		public System.Int32 elapsedTime;
		public _DvoicerlibEvents_OnRecordingEvent(System.Int16 port, System.Int32 elapsedTime) {
			this.port = port;
			this.elapsedTime = elapsedTime;
		}
	}

	public class _DvoicerlibEvents_OnCallStateChangeEvent {
		public System.Int16 port;
		public System.Int16 status;
		public _DvoicerlibEvents_OnCallStateChangeEvent(System.Int16 port, System.Int16 status) {
			this.port = port;
			this.status = status;
		}
	}

	public class _DvoicerlibEvents_OnAfterMakeCallEvent {
		public System.Int16 port;
		public System.Int16 status;
		public _DvoicerlibEvents_OnAfterMakeCallEvent(System.Int16 port, System.Int16 status) {
			this.port = port;
			this.status = status;
		}
	}

	public class _DvoicerlibEvents_OnLoggerEventEvent {
		public System.Int16 port;
		public System.Int16 loggerStatus;
		public _DvoicerlibEvents_OnLoggerEventEvent(System.Int16 port, System.Int16 loggerStatus) {
			this.port = port;
			this.loggerStatus = loggerStatus;
		}
	}

	/// <summary>
	/// Uses e1Id where the node-config payload uses span; both name the second location key after
	/// card.
	/// </summary>
	public class _DvoicerlibEvents_OnE1AlarmEvent {
		public System.Int16 card;
		public System.Int16 e1Id;
		public System.Int16 alarmCode;
		public System.Int16 alarmData;
		public _DvoicerlibEvents_OnE1AlarmEvent(System.Int16 card, System.Int16 e1Id, System.Int16 alarmCode, System.Int16 alarmData) {
			this.card = card;
			this.e1Id = e1Id;
			this.alarmCode = alarmCode;
			this.alarmData = alarmData;
		}
	}

	/// <summary>
	/// Two fields only, card and errorCode; there is no port or span to narrow the source further.
	/// </summary>
	public class _DvoicerlibEvents_OnErrorDetectedEvent {
		public System.Int16 card;
		public System.Int16 errorCode;
		public _DvoicerlibEvents_OnErrorDetectedEvent(System.Int16 card, System.Int16 errorCode) {
			this.card = card;
			this.errorCode = errorCode;
		}
	}

	/// <summary>
	/// Carries one card key and two raw data words, stored in the order received.
	/// </summary>
	public class _DvoicerlibEvents_OnE1FramerResponseEvent {
		public System.Int16 card;
		public System.Int16 data1;
		public System.Int16 data2;
		public _DvoicerlibEvents_OnE1FramerResponseEvent(System.Int16 card, System.Int16 data1, System.Int16 data2) {
			this.card = card;
			this.data1 = data1;
			this.data2 = data2;
		}
	}

	public class _DvoicerlibEvents_OnAudioSignalDetectedEvent {
		public System.Int16 port;
		public System.Int16 signalCode;
		public _DvoicerlibEvents_OnAudioSignalDetectedEvent(System.Int16 port, System.Int16 signalCode) {
			this.port = port;
			this.signalCode = signalCode;
		}
	}

	/// <summary>
	/// This is the last payload class and the same shape as the other port-and-state types.
	/// </summary>
	public class _DvoicerlibEvents_OnSilenceDetectedEvent {
		public System.Int16 port;
		public System.Int16 state;
		public _DvoicerlibEvents_OnSilenceDetectedEvent(System.Int16 port, System.Int16 state) {
			this.port = port;
			this.state = state;
		}
	}

	/// <summary>
	/// Each delegate pairs an object sender with the matching payload type, so a handler written
	/// for one event cannot be attached to another without a compile error.
	/// </summary>
	public delegate void _DvoicerlibEvents_OnAfterDialEventHandler(object sender, _DvoicerlibEvents_OnAfterDialEvent e);
	public delegate void _DvoicerlibEvents_OnAfterFlashEventHandler(object sender, _DvoicerlibEvents_OnAfterFlashEvent e);
	public delegate void _DvoicerlibEvents_OnAfterHangUpEventHandler(object sender, _DvoicerlibEvents_OnAfterHangUpEvent e);
	public delegate void _DvoicerlibEvents_OnAfterMakeCallEventHandler(object sender, _DvoicerlibEvents_OnAfterMakeCallEvent e);
	public delegate void _DvoicerlibEvents_OnAfterPickupEventHandler(object sender, _DvoicerlibEvents_OnAfterPickupEvent e);
	public delegate void _DvoicerlibEvents_OnAnswerDetectedEventHandler(object sender, _DvoicerlibEvents_OnAnswerDetectedEvent e);
	public delegate void _DvoicerlibEvents_OnAudioSignalDetectedEventHandler(object sender, _DvoicerlibEvents_OnAudioSignalDetectedEvent e);
	public delegate void _DvoicerlibEvents_OnBusyDetectedEventHandler(object sender, _DvoicerlibEvents_OnBusyDetectedEvent e);
	public delegate void _DvoicerlibEvents_OnCallProgressTimeoutEventHandler(object sender, _DvoicerlibEvents_OnCallProgressTimeoutEvent e);
	public delegate void _DvoicerlibEvents_OnCallStateChangeEventHandler(object sender, _DvoicerlibEvents_OnCallStateChangeEvent e);
	public delegate void _DvoicerlibEvents_OnCallerIDEventHandler(object sender, _DvoicerlibEvents_OnCallerIDEvent e);
	public delegate void _DvoicerlibEvents_OnCallingEventHandler(object sender, _DvoicerlibEvents_OnCallingEvent e);
	/// <summary>
	/// The handler for channel changes receives the oldPort/newPort payload, not a port/state one.
	/// </summary>
	public delegate void _DvoicerlibEvents_OnChannelEventHandler(object sender, _DvoicerlibEvents_OnChannelEvent e);
	public delegate void _DvoicerlibEvents_OnDialToneDetectedEventHandler(object sender, _DvoicerlibEvents_OnDialToneDetectedEvent e);
	public delegate void _DvoicerlibEvents_OnDigitDetectedEventHandler(object sender, _DvoicerlibEvents_OnDigitDetectedEvent e);
	public delegate void _DvoicerlibEvents_OnDigitsReceivedEventHandler(object sender, _DvoicerlibEvents_OnDigitsReceivedEvent e);
	public delegate void _DvoicerlibEvents_OnE1AlarmEventHandler(object sender, _DvoicerlibEvents_OnE1AlarmEvent e);
	public delegate void _DvoicerlibEvents_OnE1FramerResponseEventHandler(object sender, _DvoicerlibEvents_OnE1FramerResponseEvent e);
	public delegate void _DvoicerlibEvents_OnE1GroupBEventHandler(object sender, _DvoicerlibEvents_OnE1GroupBEvent e);
	public delegate void _DvoicerlibEvents_OnE1StateChangeEventHandler(object sender, _DvoicerlibEvents_OnE1StateChangeEvent e);
	public delegate void _DvoicerlibEvents_OnErrorDetectedEventHandler(object sender, _DvoicerlibEvents_OnErrorDetectedEvent e);
	public delegate void _DvoicerlibEvents_OnErrorNodeConfigEventHandler(object sender, _DvoicerlibEvents_OnErrorNodeConfigEvent e);
	public delegate void _DvoicerlibEvents_OnFaxDetectedEventHandler(object sender, _DvoicerlibEvents_OnFaxDetectedEvent e);
	/// <summary>
	/// Declarations here are sorted alphabetically by event name, unlike the forwarding methods
	/// above, which follow the interface's own order.
	/// </summary>
	public delegate void _DvoicerlibEvents_OnFlashDetectedEventHandler(object sender, _DvoicerlibEvents_OnFlashDetectedEvent e);
	public delegate void _DvoicerlibEvents_OnGSMErrorEventHandler(object sender, _DvoicerlibEvents_OnGSMErrorEvent e);
	public delegate void _DvoicerlibEvents_OnGSMMemoryEventHandler(object sender, _DvoicerlibEvents_OnGSMMemoryEvent e);
	public delegate void _DvoicerlibEvents_OnGSMMemoryFullEventHandler(object sender, _DvoicerlibEvents_OnGSMMemoryFullEvent e);
	public delegate void _DvoicerlibEvents_OnGSMMessageEventHandler(object sender, _DvoicerlibEvents_OnGSMMessageEvent e);
	/// <summary>
	/// This is the last delegate declared here. Its handler receives the port-only payload built by
	/// OnGSMOtherCall.
	/// </summary>
	public delegate void _DvoicerlibEvents_OnGSMOtherCallEventHandler(object sender, _DvoicerlibEvents_OnGSMOtherCallEvent e);
}
