/*
 * Holds int constants in two runs: IDLE through DAT count up from 0 to 11 in order, and the names
 * after them take unordered values.
 */
namespace GalbeLor.Models.Constants
{
    public class Navigation
    {
        public const int IDLE = 0;
        public const int PRE1 = 1;
        public const int PRE2 = 2;
        public const int PRE3 = 3;
        public const int PRE4 = 4;
        public const int CMMD = 5;
        public const int LENG = 6;
        public const int ADR1 = 7;
        public const int ADR2 = 8;
        public const int ADR3 = 9;
        public const int ADR4 = 10;
        public const int DAT  = 11;
        /// <summary>
        /// Several values repeat earlier ones, such as IP1 and ADR4 at 10, UP and PRE1 at 1, and
        /// DOWN and CMMD at 5, so a value alone does not show which name produced it.
        /// </summary>
        public const int IP1 = 10;
        public const int IP2 = 2;
        public const int IP3 = 101;
        public const int IP4 = 210;
        public const int ESC = 19;
        public const int CR = 17;
        public const int LFT = 9;
        public const int RGHT = 13;
        public const int UP = 1;
        public const int DOWN = 5;
        public const int CIR1 = 45;
        public const int CIR2 = 46;
    }
}
