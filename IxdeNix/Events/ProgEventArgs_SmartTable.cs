/*
 * Event argument types for progress and selection notifications. ProgEventArgs_SmartTable packs a
 * maximum, a current position, start and end flags and a description into one object. SelEventArgs
 * carries two integer arguments that start at zero.
 */
namespace IxdeNix
{
    using System;
    namespace Events
    {

        public class ProgEventArgs_SmartTable : EventArgs
        {
            public int Max;
            /// <summary>
            /// Pos is read against Max, but the constructor does not check that it stays within
            /// 0..Max.
            /// </summary>
            public int Pos; //progress
            public bool IsStart;
            public bool IsEnd;
            public string Description;

            public ProgEventArgs_SmartTable(int InMax, int InPos, bool InStart, bool InEnd, string InDescr)
            {
                Max = InMax;        //최대
                Pos = InPos;        //진행중인 값
                IsStart = InStart;  //시작 여부
                IsEnd = InEnd;      //끝여부
                Description = InDescr;
            }
        }


        /// <summary>
        /// select 관련 arg
        /// </summary>
        public class SelEventArgs : EventArgs
        {
            public int Arg1;
            public int Arg2;

            /// <summary>
            /// 생성자
            /// </summary>
            public SelEventArgs() 
            {
                Arg1 = 0;
                Arg2 = 0;
            }
        }
    }
}
