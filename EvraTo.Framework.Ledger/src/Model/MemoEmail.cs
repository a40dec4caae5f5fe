/*
 * Plain holders for memo e-mail details: MemoEmail keeps the To and Cc address lists and an
 * office, and MemoRecipientDetails keeps one recipient's names, e-mail and fax. Neither list is
 * created here, so Recipients and CcRecipients stay null until assigned, and a caller must assign
 * a list before adding to it.
 */
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.Ledger.Model
{
    public class MemoEmail
    {
        #region Properties

        List<String> _recipients;
        List<String> _ccRecipients;
        string _office;

        public List<String> Recipients
        {
            get { return _recipients; }
            set { _recipients = value; }
        }

        public List<String> CcRecipients
        {
            get { return _ccRecipients; }
            set { _ccRecipients = value; }
        }

        public string Office
        {
            get { return _office; }
            set { _office = value; }
        }
        #endregion
    }
    public class MemoRecipientDetails
    {
        #region Properties
        string _firstName;
        string _lastName;
        string _email;
        string _fax;

        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public string Fax
        {
            get { return _fax; }
            set { _fax = value; }
        }
        #endregion
    }
}
