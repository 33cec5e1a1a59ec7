/*
 * Holds eight on/off rule flags tied to one CTI import ID. A rule can be set in four ways: all
 * true by default, each one in the constructor, one at a time by name through SetRule, or all at
 * once by copying from another instance through UpdateRules. GetRules returns a snapshot of the
 * flags keyed by the RulesOptions enum. Every rule appears in seven places: the enum, a property,
 * both constructors, GetRules, SetRule and UpdateRules. Count must also match, so adding or
 * renaming a rule means editing all of them together.
 */
using System.Collections.Generic;

namespace MireRo.Entities
{
    public class CtiTicketIntegrationRules
    {
        /// <summary>
        /// Each enum member is spelled exactly like the matching bool property and the string that
        /// SetRule accepts, so ToString() of a member can be passed straight to SetRule. The
        /// members take the values 0 to 7 in the order they are declared.
        /// </summary>
        public enum RulesOptions
        {
            NextCallIsSimilar,
            TicketIsGreaterThanCallDurationPlusMargin,
            CallIsntInSaveBuffer,
            SaveBufferHasNoTicketForCall,
            SavedTicketsDurationPlus1IsGreaterThanCallDuration,
            SavedTicketsDurationIsGreaterThanCallDurationPlusMargin,
            TicketDurationIsGreaterThanCallDurationPlusMargin,
            SavedPlusCurrentTicketDurationIsGreaterThanCallDurationPlusMargin
        }
        /// <summary>
        /// Set only by the constructors; UpdateRules and SetRule never change it, so an instance
        /// stays bound to one import.
        /// </summary>
        public int CtiImportID { get; private set; }
        /// <summary>
        /// The setters are private, so outside code can change a flag only through SetRule or
        /// UpdateRules.
        /// </summary>
        public bool NextCallIsSimilar { get; private set; }
        public bool TicketIsGreaterThanCallDurationPlusMargin { get; private set; }
        public bool CallIsntInSaveBuffer { get; private set; }
        public bool SaveBufferHasNoTicketForCall { get; private set; }
        public bool SavedTicketsDurationPlus1IsGreaterThanCallDuration { get; private set; }
        public bool SavedTicketsDurationIsGreaterThanCallDurationPlusMargin { get; private set; }
        public bool TicketDurationIsGreaterThanCallDurationPlusMargin { get; private set; }
        public bool SavedPlusCurrentTicketDurationIsGreaterThanCallDurationPlusMargin { get; private set; }

        /// <summary>
        /// Hard-coded to match the eight enum members and eight flag properties; it does not update
        /// itself when a rule is added.
        /// </summary>
        public static int Count { get { return 8; } }

        /// <summary>
        /// rules's constructor
        /// Default rules set as true
        /// </summary>
        /// <param name="importID">cti's importid to set in the rules</param>
        public CtiTicketIntegrationRules(int importID)
        {
            // The import ID is stored first and then every flag is set to true, so a new instance
            // has all rules in effect until they are turned off.
            this.CtiImportID = importID;
            this.NextCallIsSimilar = true;
            this.TicketIsGreaterThanCallDurationPlusMargin = true;
            this.CallIsntInSaveBuffer = true;
            this.SaveBufferHasNoTicketForCall = true;
            this.SavedTicketsDurationPlus1IsGreaterThanCallDuration = true;
            this.SavedTicketsDurationIsGreaterThanCallDurationPlusMargin = true;
            this.TicketDurationIsGreaterThanCallDurationPlusMargin = true;
            this.SavedPlusCurrentTicketDurationIsGreaterThanCallDurationPlusMargin = true;
        }

        /// <summary>
        /// rules's constructor
        /// Each rule set to the given value
        /// </summary>
        /// <param name="ctiImportID">cti's importid to set in the rules</param>
        public CtiTicketIntegrationRules(int ctiImportID, bool nextCallIsSimilar, bool ticketIsGreaterThanCallDurationPlusMargin, bool callIsntInSaveBuffer, bool saveBufferHasNoTicketForCall, bool savedTicketsDurationPlus1IsGreaterThanCallDuration, bool savedTicketsDurationIsGreaterThanCallDurationPlusMargin, bool ticketDurationIsGreaterThanCallDurationPlusMargin, bool savedPlusCurrentTicketDurationIsGreaterThanCallDurationPlusMargin)
        {
            // The arguments are positional and all of type bool, so a caller who swaps two of them
            // still compiles and gets the wrong rules.
            this.CtiImportID = ctiImportID;
            this.NextCallIsSimilar = nextCallIsSimilar;
            this.TicketIsGreaterThanCallDurationPlusMargin = ticketIsGreaterThanCallDurationPlusMargin;
            this.CallIsntInSaveBuffer = callIsntInSaveBuffer;
            this.SaveBufferHasNoTicketForCall = saveBufferHasNoTicketForCall;
            this.SavedTicketsDurationPlus1IsGreaterThanCallDuration = savedTicketsDurationPlus1IsGreaterThanCallDuration;
            this.SavedTicketsDurationIsGreaterThanCallDurationPlusMargin = savedTicketsDurationIsGreaterThanCallDurationPlusMargin;
            this.TicketDurationIsGreaterThanCallDurationPlusMargin = ticketDurationIsGreaterThanCallDurationPlusMargin;
            this.SavedPlusCurrentTicketDurationIsGreaterThanCallDurationPlusMargin = savedPlusCurrentTicketDurationIsGreaterThanCallDurationPlusMargin;
        }

        /// <summary>
        /// Returns a dictionary with all rules' name as key and their booleans' value as value
        /// </summary>
        public IDictionary<RulesOptions, bool> GetRules()
        {
            // A new dictionary is built on each call and holds copies of the bool values, so
            // editing it does not change this object. Add would throw on a repeated key, and each
            // enum member is added once here.
            Dictionary<RulesOptions, bool> ds = new Dictionary<RulesOptions, bool>();
            ds.Add(RulesOptions.NextCallIsSimilar, this.NextCallIsSimilar);
            ds.Add(RulesOptions.TicketIsGreaterThanCallDurationPlusMargin, this.TicketIsGreaterThanCallDurationPlusMargin);
            ds.Add(RulesOptions.CallIsntInSaveBuffer, this.CallIsntInSaveBuffer);
            ds.Add(RulesOptions.SaveBufferHasNoTicketForCall, this.SaveBufferHasNoTicketForCall);
            ds.Add(RulesOptions.SavedTicketsDurationPlus1IsGreaterThanCallDuration, this.SavedTicketsDurationPlus1IsGreaterThanCallDuration);
            ds.Add(RulesOptions.SavedTicketsDurationIsGreaterThanCallDurationPlusMargin, this.SavedTicketsDurationIsGreaterThanCallDurationPlusMargin);
            ds.Add(RulesOptions.TicketDurationIsGreaterThanCallDurationPlusMargin, this.TicketDurationIsGreaterThanCallDurationPlusMargin);
            ds.Add(RulesOptions.SavedPlusCurrentTicketDurationIsGreaterThanCallDurationPlusMargin, this.SavedPlusCurrentTicketDurationIsGreaterThanCallDurationPlusMargin);
            return ds;
        }

        /// <summary>
        /// Set an existing rule to the chosen value
        /// </summary>
        /// <param name="ruleName">the name of the property to set (available options are the properties of this object)</param>
        /// <param name="enabled">the value of the rule (true to set the rule to apply, false to bypass it)</param>
        /// <returns>True if the rule exists and has been succesfully set. False if the rule isn't known by the program.</returns>
        public bool SetRule(string ruleName, bool enabled)
        {
            // The match on the string is exact and case-sensitive. For example,
            // "nextCallIsSimilar" falls through to default and returns false with nothing changed.
            // A null ruleName also reaches default and returns false rather than throwing.
            switch (ruleName)
            {
                case "NextCallIsSimilar":
                    this.NextCallIsSimilar = enabled;
                    return true;
                case "TicketIsGreaterThanCallDurationPlusMargin":
                    this.TicketIsGreaterThanCallDurationPlusMargin = enabled;
                    return true;
                case "CallIsntInSaveBuffer":
                    this.CallIsntInSaveBuffer = enabled;
                    return true;
                case "SaveBufferHasNoTicketForCall":
                    this.SaveBufferHasNoTicketForCall = enabled;
                    return true;
                case "SavedTicketsDurationPlus1IsGreaterThanCallDuration":
                    this.SavedTicketsDurationPlus1IsGreaterThanCallDuration = enabled;
                    return true;
                case "SavedTicketsDurationIsGreaterThanCallDurationPlusMargin":
                    this.SavedTicketsDurationIsGreaterThanCallDurationPlusMargin = enabled;
                    return true;
                case "TicketDurationIsGreaterThanCallDurationPlusMargin":
                    this.TicketDurationIsGreaterThanCallDurationPlusMargin = enabled;
                    return true;
                case "SavedPlusCurrentTicketDurationIsGreaterThanCallDurationPlusMargin":
                    this.SavedPlusCurrentTicketDurationIsGreaterThanCallDurationPlusMargin = enabled;
                    return true;
                // Unknown names change no state, so a false return means the object is exactly as
                // it was before the call.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Updates all rules using the newRules object
        /// </summary>
        public void UpdateRules(CtiTicketIntegrationRules newRules)
        {
            // If newRules is null, reading its first property throws before any field is assigned,
            // so the object is not left half updated. All eight flags are copied in turn, while
            // CtiImportID keeps its own value even if newRules was built for another import.
            this.NextCallIsSimilar = newRules.NextCallIsSimilar;
            this.TicketIsGreaterThanCallDurationPlusMargin = newRules.TicketIsGreaterThanCallDurationPlusMargin;
            this.CallIsntInSaveBuffer = newRules.CallIsntInSaveBuffer;
            this.SaveBufferHasNoTicketForCall = newRules.SaveBufferHasNoTicketForCall;
            this.SavedTicketsDurationPlus1IsGreaterThanCallDuration = newRules.SavedTicketsDurationPlus1IsGreaterThanCallDuration;
            this.SavedTicketsDurationIsGreaterThanCallDurationPlusMargin = newRules.SavedTicketsDurationIsGreaterThanCallDurationPlusMargin;
            this.TicketDurationIsGreaterThanCallDurationPlusMargin = newRules.TicketDurationIsGreaterThanCallDurationPlusMargin;
            this.SavedPlusCurrentTicketDurationIsGreaterThanCallDurationPlusMargin = newRules.SavedPlusCurrentTicketDurationIsGreaterThanCallDurationPlusMargin;
        }

    }
}
