/*
 * Keeps the current failure state as a uint bit set that callers fill with addError, clear
 * selectively with removeError or all at once with resetError, and query afterwards. The same set
 * can be read three ways: getErrorID reduces it to a single ErrorTyp value among the file and PDF
 * flags, getErrorHandlingPar maps it to one IDS_MSG_ resource key for a dialog, and errorToString
 * turns every recognised flag into a localised line from the assembly's resource table. Reading
 * never clears anything, so a caller that wants a fresh state per operation has to call resetError
 * first.
 */
namespace IxdeNix
{
    using System.Text;
    using System.Resources;
    using IxdeNix.Properties;

    
    public class ErrorHandler
    {
        /// <summary>
        /// Bit set of ErrorTyp flags, where zero means no error. Only the add, remove and reset
        /// methods change it, and every query reads it without clearing it.
        /// </summary>
        private uint errorID;
        /// <summary>
        /// Supplies the localised texts for errorToString. GetString uses the current UI culture at
        /// call time, so the lines follow the language active when the string is built, not when
        /// this object was created.
        /// </summary>
        private ResourceManager myResources;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public ErrorHandler()
        {
            resetError();
            // Binds to the embedded Resources table in the assembly that holds the Resources
            // class. Nothing is read from it until errorToString calls GetString.
            this.myResources = new ResourceManager("IxdeNix.Properties.Resources",
                     typeof(Resources).Assembly);

        }
        /// <summary>
        /// reset the error state
        /// </summary>
        public void resetError()
        {
            // Clears every flag at once, including those that getErrorID and getErrorHandlingPar
            // never look at.
            this.errorID = 0;
        }
        /// <summary>
        /// remove a specific error
        /// </summary>
        /// <param name="inErrorTyp"></param>
        public void removeError(uint inErrorTyp)
        {
            // Clears every bit of the mask, so several flags can be removed in one call. Bits that
            // were already clear stay clear, and a mask of 0 changes nothing; for example, state
            // 0b0110 with mask 0b0010 leaves 0b0100.
            this.errorID &= ~inErrorTyp;
        }
        /// <summary>
        /// add a specific error
        /// </summary>
        /// <param name="inErrorTyp"></param>
        public void addError(uint inErrorTyp)
        {
            // ORs the mask in, so adding the same flag twice equals adding it once. Flags keep
            // piling up until they are removed or reset.
            this.errorID |= inErrorTyp;
        }
        /// <summary>
        /// returns the current error state
        /// </summary>
        /// <returns></returns>
        public uint getErrorID()
        {
            // Stays 0 when only flags outside the eight checked here are set, for example Timeout,
            // so a 0 result does not imply that isNoError is true.
            uint errorIDReturned = 0;
            if (this.errorID != 0)
            {
                // These are independent ifs, so each match overwrites the previous one and the
                // last listed flag that is set wins. With only Open_T3Dat and Write_T3Dat set, the
                // result is Write_T3Dat, whereas getErrorHandlingPar ranks the same flags the
                // other way round.
                if ((this.errorID & ErrorTyp.Open_T3Dat) > 0)
                {
                    errorIDReturned = ErrorTyp.Open_T3Dat;
                }

                if ((this.errorID & ErrorTyp.Read_T3Dat) > 0)
                {
                    errorIDReturned = ErrorTyp.Read_T3Dat;
                }

                if ((this.errorID & ErrorTyp.Permission_Denied) > 0)
                {
                    errorIDReturned = ErrorTyp.Permission_Denied;
                }

                if ((this.errorID & ErrorTyp.Write_T3Dat) > 0)
                {
                    errorIDReturned = ErrorTyp.Write_T3Dat;
                }

                if ((this.errorID & ErrorTyp.Close_T3Dat) > 0)
                {
                    errorIDReturned = ErrorTyp.Close_T3Dat;
                }

                if ((this.errorID & ErrorTyp.Create_PDF) > 0)
                {
                    errorIDReturned = ErrorTyp.Create_PDF;
                }

                if ((this.errorID & ErrorTyp.Print_PDF) > 0)
                {
                    errorIDReturned = ErrorTyp.Print_PDF;
                }

                // Checked last, so it takes precedence over every other flag in this method.
                if ((this.errorID & ErrorTyp.T3_Already_Exists) > 0)
                {
                    errorIDReturned = ErrorTyp.T3_Already_Exists;
                }
            }

            return errorIDReturned;
        }
        /// <summary>
        /// is current error state ok
        /// </summary>
        /// <returns></returns>
        public bool isNoError()
        {
            // Compares the whole bit set, so any flag makes this false, including those that only
            // errorToString knows about.
            return (this.errorID == 0);
        }

        /// <summary>
        /// returns the message resource id for the current error state
        /// </summary>
        /// <returns></returns>
        public string getErrorHandlingPar() 
        {
            // A struct filled field by field, and both fields are given defaults before either is
            // read. Those defaults, no dialog and an empty key, remain when nothing below matches.
            ErrorHandlingPar returnParams;
            returnParams.myMsgContainer = MsgContainer.nothing;
            returnParams.txtResourceID = "";
            
            // The else-if chain lets the first set flag in this order decide, so Open_T3Dat
            // outranks all others here. With Read_T3Dat and Create_PDF set, the key is
            // IDS_MSG_ERR_LOAD_FILE.
            if (this.errorID != 0)
            {
                if ((this.errorID & ErrorTyp.Open_T3Dat) > 0)
                {
                    returnParams.txtResourceID = "IDS_MSG_ERR_OPEN_FILE";
                    returnParams.myMsgContainer = MsgContainer.simpleDlg;
                } 
                else if ((this.errorID & ErrorTyp.Read_T3Dat) > 0)
                {
                    returnParams.txtResourceID = "IDS_MSG_ERR_LOAD_FILE";
                    returnParams.myMsgContainer = MsgContainer.simpleDlg;
                }
                else if ((this.errorID & ErrorTyp.Permission_Denied) > 0)
                {
                    returnParams.txtResourceID = "IDS_MSG_ERR_PERMISSION_DENIED";
                    returnParams.myMsgContainer = MsgContainer.simpleDlg;
                }
                else if ((this.errorID & ErrorTyp.Write_T3Dat) > 0)
                {
                    returnParams.txtResourceID = "IDS_MSG_ERR_SAVE_FILE";
                    returnParams.myMsgContainer = MsgContainer.simpleDlg;
                }
                else if ((this.errorID & ErrorTyp.Close_T3Dat) > 0)
                {
                    returnParams.txtResourceID = "IDS_MSG_ERR_CLOSE_FILE";
                    returnParams.myMsgContainer = MsgContainer.simpleDlg;
                }
                else if ((this.errorID & ErrorTyp.Create_PDF) > 0)
                {
                    returnParams.txtResourceID = "IDS_MSG_ERR_CREATE_PDF";
                    returnParams.myMsgContainer = MsgContainer.simpleDlg;
                }
                else if ((this.errorID & ErrorTyp.Print_PDF) > 0)
                {
                    returnParams.txtResourceID = "IDS_MSG_ERR_PRINT_PDF";
                    returnParams.myMsgContainer = MsgContainer.simpleDlg;
                }
                else if ((this.errorID & ErrorTyp.T3_Already_Exists) > 0)
                {
                    returnParams.txtResourceID = "IDS_MSG_ERR_T3_ALREADY_EXISTS";
                    returnParams.myMsgContainer = MsgContainer.simpleDlg;
                }
            }

            // Only the resource key is returned, not its text, so the caller has to resolve it.
            // These IDS_MSG_ keys are separate from the IDS_TRM_ keys that errorToString reads.
            return returnParams.txtResourceID;
        }

        /// <summary>
        /// returns current error state as string
        /// </summary>
        /// <returns></returns>
        public string errorToString()
        {
            // Lines follow the order of the checks below, not the order the errors were added.
            // With no mapped flag set, the result is the empty string, and the dialog key is
            // empty in that case too.
            string strReturn = "";
            
            if ((this.errorID & ErrorTyp.Open_T3Dat) > 0)
            {
                // Each key is looked up on demand, and ResourceManager.GetString returns null when
                // the key is not in the resources.
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_OPEN_T3_DAT"));
            }
            if ((this.errorID & ErrorTyp.Read_T3Dat) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_READ_T3_DAT"));
            }
            if ((this.errorID & ErrorTyp.Permission_Denied) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_PERM_DENIED"));
            }
            if ((this.errorID & ErrorTyp.Write_T3Dat) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_WRITE_T3_DAT"));
            }
            if ((this.errorID & ErrorTyp.Close_T3Dat) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_CLOSE_T3_DAT"));
            }
            if ((this.errorID & ErrorTyp.Create_PDF) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_CREATE_PDF"));
            }
            if ((this.errorID & ErrorTyp.Print_PDF) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_PRINT_PDF"));
            }
            if ((this.errorID & ErrorTyp.T3_Already_Exists) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_T3_ALREADY_EXIST"));
            }

            // From here on, the flags have no counterpart in getErrorID or getErrorHandlingPar, so
            // they only ever show up in this text.
            if ((this.errorID & ErrorTyp.TX_Not_Connected) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_TX_NOT_CONNECTED"));
            }
            if ((this.errorID & ErrorTyp.TX_Get_Offset) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_TX_GET_OFFSET"));
            }
            if ((this.errorID & ErrorTyp.TX_Drawing_Pic) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_TX_DRAWING_PIC"));
            }

            if ((this.errorID & ErrorTyp.Port_Not_Defined) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_PORT_NOT_DEFINED"));
            }
            if ((this.errorID & ErrorTyp.Port_Closed) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_PORT_CLOSED"));
            }
            if ((this.errorID & ErrorTyp.Port_Invalid_Operation) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_PORT_INVALID_OPERATION"));
            }
            if ((this.errorID & ErrorTyp.Motor_Not_Connected) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_MOTOR_NOT_CONNECTED"));
            }
            if ((this.errorID & ErrorTyp.Motor_Waiting_Failed) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_MOTOR_WAITING_FAILED"));
            }
            if ((this.errorID & ErrorTyp.Motor_Endswitch) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_MOTOR_ENDSWITCH"));
            }
            if ((this.errorID & ErrorTyp.Motor_GO_X0Z0) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_MOTOR_GO_X0Z0"));
            }
            if ((this.errorID & ErrorTyp.Motor_GO_To_Depth) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_MOTOR_GO_TO_DEPTH"));
            }
            if ((this.errorID & ErrorTyp.Motor_Abort) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_MOTOR_ABORT"));
            }

            if ((this.errorID & ErrorTyp.Timeout) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_TIMEOUT"));
            }
            if ((this.errorID & ErrorTyp.IOExcept) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_IOEXCEPTION"));
            }
            if ((this.errorID & ErrorTyp.Measurement) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_MEASUREMENT"));
            }
            if ((this.errorID & ErrorTyp.Checksum) > 0)
            {
                this.append(ref strReturn, myResources.GetString("IDS_TRM_ERR_CHECKSUM"));
            }

            // With Port_Closed and Timeout set, for example, the result is the Port_Closed text, a
            // CRLF, then the Timeout text, with no trailing separator.
            return strReturn;
        }

        /// <summary>
        /// Joins lines with CRLF. The empty accumulator marks the first line, which is taken as is,
        /// so no separator comes before it.
        /// </summary>
        private void append(ref string res, string toAdd)
        {
            if (res == "")
            {
                res = toAdd;
            }
            else
            {
                res = res + "\r\n" + toAdd;
            }
        }
    }
}
