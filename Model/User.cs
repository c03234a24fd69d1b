/*
 * Serializable username paired with its stored Password hash and salt.
 */
using System;

namespace Model
{
    [Serializable]
    public class User
    {
        public string Username { get; set; }
        public Password Password { get; set; }
    }
}
