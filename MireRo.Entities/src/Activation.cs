/*
 * Holds an activation key with its date and ID, with no logic.
 */
using System;

namespace MireRo.Entities
{
    public class Activation
    {
        public int ID { get; set; }
        public string ActivationKey { get; set; }
        public DateTime Date { get; set; }
    }
}
