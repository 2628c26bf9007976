/*
 * Data holder for a template file record with five string properties. Each property reads and
 * writes its own private field with no checks or defaults, so null values are stored and returned
 * as given.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace WebPay.Manage
{
    public class fileTemplate
    {
        private string _filename;
        private string _group;
        private string _t_url;
        private string _templatecolumn;
        private string _type;

        /// <summary>
        /// The property name differs from its field: F_Group stores into _group.
        /// </summary>
        public string F_Group
        {
            get
            {
                return this._group;
            }
            set
            {
                this._group = value;
            }
        }

        public string FileName
        {
            get
            {
                return this._filename;
            }
            set
            {
                this._filename = value;
            }
        }

        public string T_url
        {
            get
            {
                return this._t_url;
            }
            set
            {
                this._t_url = value;
            }
        }

        public string TemplateColumn
        {
            get
            {
                return this._templatecolumn;
            }
            set
            {
                this._templatecolumn = value;
            }
        }

        public string Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
    }
}
