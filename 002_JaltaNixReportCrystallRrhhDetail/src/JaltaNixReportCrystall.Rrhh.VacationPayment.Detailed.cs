namespace JaltaNix.Report.Crystall.Rrhh.Detailed {
    using System;
    
    
    /// <summary>
    /// Summary description for CachedJaltaNix.Report.Crystall.Rrhh.Detailed.VacationPaymentDetailReport.
    /// </summary>
    [global::System.Drawing.ToolboxBitmapAttribute(typeof(global::CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedVacationPaymentDetailReport : global::System.ComponentModel.Component, global::CrystalDecisions.ReportSource.ICachedReport {
        
        /// <summary>
        /// Constructor for user documentation visibility
        /// </summary>
        public CachedVacationPaymentDetailReport() {
        }

        /// <summary>
        /// Indicates if this report should be cached on the server. It does not affect cache behavior for reports that are cached on the client.
        /// </summary>
        [global::System.ComponentModel.Browsable(false), global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable {
            get {
                // Always true, so the server may keep this vacation payment report in its cache.
                return true;
            }
            // Assignments are discarded, so IsCacheable reads true whatever a caller or the
            // designer sets.
            set {
            }
        }
        
        /// <summary>
        /// Indicates if this report's pages should be shared across all user sessions. It does not matter for reports that are cached on the client.
        /// </summary>
        [global::System.ComponentModel.Browsable(false), global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo {
            get {
                // Always false: each session keeps its own database logon rather than reusing
                // another session's.
                return false;
            }
            // The setter ignores its value, so pages never become shared across sessions through
            // this property.
            set {
            }
        }
        
        /// <summary>
        /// The length of time in minutes the report should be cached on the server or on the client before expiring. A value of NoLimit indicates the report should be cached indefinitely, or until server resources require the freeing up of memory.
        /// </summary>
        [global::System.ComponentModel.Browsable(false), global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual global::System.TimeSpan CacheTimeOut {
            get {
                return CrystalDecisions.ReportSource.CachedReportConstants.DEFAULT_TIMEOUT;
            }
            // A value assigned here is dropped; the getter keeps returning the library default
            // timeout.
            set {
            }
        }
        
        /// <summary>
        /// Creates a new report and assigns it to the ReportDocument property if the CacheTimeout period has expired or the report is not found in cache.
        /// </summary>
        /// <returns>ReportDocument</returns>
        public virtual global::CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport() {
            // A new VacationPaymentDetailReport is built on every call, so no report instance is
            // reused between cache misses.
            global::JaltaNix.Report.Crystall.Rrhh.Detailed.VacationPaymentDetailReport rpt = new global::JaltaNix.Report.Crystall.Rrhh.Detailed.VacationPaymentDetailReport();
            // The new report takes this wrapper's Site, which is null when the wrapper is not
            // sited in a container.
            rpt.Site = this.Site;
            return rpt;
        }
        
        /// <summary>
        /// When overridden in a derived class, gets a key that is unique to the request context. This key value should be a function of the URL and all query string and form variables that affect the appearance of the report. Thus when the same URL is requested the key returned by this function should not change, but when an overlaying query string or form variable is set to a different value, a new key should be returned.
        /// </summary>
        /// <param name="request">RequestContext</param>
        /// <returns>string</returns>
        public virtual string GetCustomizedCacheKey(global::CrystalDecisions.Shared.RequestContext request) {
            // Null means no customized key is supplied, so requests are not told apart by any key
            // from this method.
            string key = null;
            return key;
        }
    }
}
