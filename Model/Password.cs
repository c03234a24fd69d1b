/*
 * Serializable byte arrays for a password's hash and its salt.
 */
using System;

namespace Model
{
    [Serializable]
    public class Password
    {
        public Byte[] Hash { get; set; }
        public Byte[] Salt { get; set; }
    }
}
