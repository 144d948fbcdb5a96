/*
 * Maps the web layer's domain entities, user actions, statuses, message levels, pagination
 * controls and timesheet screens to Font Awesome CSS class strings, held as compile-time constants
 * in one static class. Each value is a space-separated class list: a style prefix (fas for solid,
 * far for regular, fab for brands, or fa-solid, the long spelling of the solid prefix) followed by
 * a glyph name. Most concepts come as a pair, where the _FIXW twin appends fa-fw, the Font Awesome
 * fixed-width modifier that gives every glyph the same box width so icons line up vertically in
 * menus, lists and tables. The class holds no state and has no methods, so there is no call order
 * to respect. Because these are const fields, C# copies their values into every referencing
 * assembly at compile time, so a changed string reaches other projects only after they are
 * rebuilt.
 */
namespace Elojegyzes.Web;

/// <summary>
/// Declared static, so it cannot be instantiated and members are read as IconHelper.NAME. Many
/// unrelated names hold the same literal, each written out on its own. Editing one constant
/// therefore never changes another that shares its glyph, and a visual change meant for a whole
/// family must be repeated on every member and on its _FIXW twin.
/// </summary>
public static class IconHelper
{
    /// <summary>
    /// fa-file-invoice-dollar is also the glyph of OMNIBUSACCOUNTING, PATIENTACCOUNTING and
    /// PATIENTPARTIALFULFILMENT, each an independent literal, so these four accounting-related
    /// screens look alike until one of them is edited.
    /// </summary>
    public const string ACCOUNTING = "fas fa-file-invoice-dollar";
    public const string ACCOUNTING_FIXW = "fas fa-file-invoice-dollar fa-fw";

    /// <summary>
    /// Generic list glyph: three horizontal bars.
    /// </summary>
    public const string ACTIVITY = "fas fa-bars";

    public const string ACTIVITY_FIXW = "fas fa-bars fa-fw";

    public const string ADDRESS = "fas fa-map-marked-alt";

    public const string ADDRESS_FIXW = "fas fa-map-marked-alt fa-fw";

    /// <summary>
    /// The shield-alt glyph here is distinct from MEMBERSHIP, which uses user-shield, so the two
    /// membership concepts can be told apart at a glance.
    /// </summary>
    public const string APPLICATIONMEMBERSHIP = "fas fa-shield-alt";

    public const string APPLICATIONMEMBERSHIP_FIXW = "fas fa-shield-alt fa-fw";

    public const string APPOINTMENT = "fas fa-calendar-day";

    public const string APPOINTMENT_FIXW = "fas fa-calendar-day fa-fw";

    public const string ARROW_RIGHT_FIXW = "fas fa-arrow-right";
    public const string ARROW_LEFT_FIXW = "fas fa-arrow-left";

    public const string CASEACTOR = "fas fas fa-users";

    public const string CASEACTOR_FIXW = "fas fas fa-users fa-fw";

    public const string CASEACTORROLE = "fas fa-user-tag";

    public const string CASEACTORROLE_FIXW = "fas fa-user-tag fa-fw";

    /// <summary>
    /// fa-tasks is shared with TIMESHEET_WORKITEM, so checklists and timesheet work items render
    /// with the same icon.
    /// </summary>
    public const string CHECKLIST = "fas fa-tasks";

    public const string CHECKLIST_FIXW = "fas fa-tasks fa-fw";

    /// <summary>
    /// fa-project-diagram is shared with EXAMTARGETREGION and MISC_REFERENCE; changing this value
    /// leaves those two unchanged.
    /// </summary>
    public const string CHECKLISTDEPENDENCY = "fas fa-project-diagram";

    public const string CHECKLISTDEPENDENCY_FIXW = "fas fa-project-diagram fa-fw";

    public const string COMMENT = "fas fa-comments";

    public const string COMMENT_FIXW = "fas fa-comments fa-fw";

    public const string CONTACT = "fas fa-address-book";

    public const string CONTACT_FIXW = "fas fa-address-book fa-fw";

    /// <summary>
    /// fab selects the Font Awesome brands set, which is where the react logo glyph is found; it
    /// would not render under the solid prefix. This name has no separate _FIXW twin because its
    /// single value already carries fa-fw.
    /// </summary>
    public const string CORRELATION = "fab fa-react fa-fw";

    public const string CUSTOMER = "fas fa-user-tie";

    public const string CUSTOMER_FIXW = "fas fa-user-tie fa-fw";

    /// <summary>
    /// Same glyph as RESPONSIBLE_PERSON, so customer groups and responsible persons are visually
    /// identical.
    /// </summary>
    public const string CUSTOMERGROUP = "fas fa-users";

    public const string CUSTOMERGROUP_FIXW = "fas fa-users fa-fw";

    /// <summary>
    /// Single constant with no fixed-width twin; callers needing aligned output must add fa-fw
    /// themselves.
    /// </summary>
    public const string CROSS = "fas fa-cross";

    public const string DATAITEM = "fas fa-file-invoice";

    public const string DATAITEM_FIXW = "fas fa-file-invoice fa-fw";

    public const string DEADLINE_CALCULATION = "fas fa-business-time";

    public const string DEADLINE_CALCULATION_FIXW = "fas fa-business-time fa-fw";

    public const string DEPARTMENT = "fas fa-building";

    public const string DEPARTMENT_FIXW = "fas fa-building fa-fw";

    public const string DEPOSITCREDITING = "fas fa-dollar-sign";

    public const string DEPOSITCREDITING_FIXW = "fas fa-dollar-sign fa-fw";

    public const string DOCUMENTGENERATED = "fas fa-print";

    public const string DOCUMENTGENERATED_FIXW = "fas fa-print fa-fw";

    public const string DOCUMENTLINK = "fas fa-paperclip";

    public const string DOCUMENTLINK_FIXW = "fas fa-paperclip fa-fw";

    public const string DOCUMENTPDF = "fas fa-file-pdf";

    public const string DOCUMENTPDF_FIXW = "fas fa-file-pdf fa-fw";

    public const string DOCUMENTWORD = "fas fa-file-word";

    public const string DOCUMENTWORD_FIXW = "fas fa-file-word fa-fw";

    /// <summary>
    /// EESZTEHR and EESZTLOG are used under the names as they stand. EESZTLOG's exchange-alt glyph
    /// is also used by OPERATION_CHANGE_APPLICATION and OPERATION_CHANGE_STATUS.
    /// </summary>
    public const string EESZTEHR = "fas fa-file-medical-alt";

    public const string EESZTEHR_FIXW = "fas fa-file-medical-alt fa-fw";

    public const string EESZTLOG = "fas fa-exchange-alt";

    public const string EESZTLOG_FIXW = "fas fa-exchange-alt fa-fw";

    public const string EXAMTARGETREGION = "fas fa-project-diagram";

    public const string EXAMTARGETREGION_FIXW = "fas fa-project-diagram fa-fw";

    public const string EXAMTARGETSYNONYM = "fas fa-sync-alt";

    public const string EXAMTARGETSYNONYM_FIXW = "fas fa-sync-alt fa-fw";

    /// <summary>
    /// fa-crosshairs is shared with CALENDAR_TODAY.
    /// </summary>
    public const string EXAMTARGETTYPE = "fas fa-crosshairs";

    public const string EXAMTARGETTYPE_FIXW = "fas fa-crosshairs fa-fw";

    /// <summary>
    /// FILES, FILES_PEN and FILE_LINES all build on the fa-file family: the plain sheet, the sheet
    /// with a pen, and the sheet with text lines.
    /// </summary>
    public const string FILES = "fas fa-file";

    public const string FILES_FIXW = "fas fa-file fa-fw";

    public const string FILES_PEN = "fas fa-file-pen";

    public const string FILES_PEN_FIXW = "fas fa-file-pen fa-fw";

    public const string FILE_LINES = "fas fa-file-lines";

    public const string FILE_LINES_FIXW = "fas fa-file-lines fa-fw";

    /// <summary>
    /// fa-hand-holding-medical is also PATIENTEXAM's glyph.
    /// </summary>
    public const string FORMOFCARE = "fas fa-hand-holding-medical";

    public const string FORMOFCARE_FIXW = "fas fa-hand-holding-medical fa-fw";

    public const string HOME = "fas fa-home";

    public const string HOME_FIXW = "fas fa-home fa-fw";

    public const string HC2CERTIFICATION = "fas fa-file-medical";

    public const string HC2CERTIFICATION_FIXW = "fas fa-file-medical fa-fw";

    public const string LEAD = "fas fa-headset";

    public const string LEAD_FIXW = "fas fa-headset fa-fw";

    public const string MASTERBOARD = "fas fa-book-medical";

    public const string MASTERBOARD_FIXW = "fas fa-book-medical fa-fw";

    /// <summary>
    /// Mixed-case name used as it stands; its id-card-clip glyph differs from HC2CERTIFICATION,
    /// which uses file-medical.
    /// </summary>
    public const string MEDICAL_HC2Cert = "fas fa-id-card-clip";

    public const string MEDICAL_HC2Cert_FIXW = "fas fa-id-card-clip fa-fw";

    public const string MEDICAL_NOTE = "fas fa-notes-medical";

    public const string MEDICAL_NOTE_FIXW = "fas fa-notes-medical fa-fw";

    /// <summary>
    /// fa-user-md is shared with SPECIALTY, and fa-user-tag in MEDPERSONROLE below is shared with
    /// CASEACTORROLE and TUMORBOARDMEMBER.
    /// </summary>
    public const string MEDPERSON = "fas fa-user-md";

    public const string MEDPERSON_FIXW = "fas fa-user-md fa-fw";

    public const string MEDPERSONROLE = "fas fa-user-tag";

    public const string MEDPERSONROLE_FIXW = "fas fa-user-tag fa-fw";

    public const string MEMBERSHIP = "fas fa-user-shield";

    public const string MEMBERSHIP_FIXW = "fas fa-user-shield fa-fw";

    /// <summary>
    /// fa-solid is the long form of the solid prefix that fas abbreviates. This is one of the few
    /// names, with PLAN and PROTOCOL, that has no _FIXW twin.
    /// </summary>
    public const string MERIS = "fa-solid fa-calculator";

    /// <summary>
    /// Name spelled as it stands. fa-comment-dollar is also used by PACKAGECREDITING and
    /// SALECREDITING, so all three crediting screens share an icon.
    /// </summary>
    public const string OMINBUSCREDITING = "fas fa-comment-dollar";

    public const string OMINBUSCREDITING_FIXW = "fas fa-comment-dollar fa-fw";

    public const string OMNIBUSACCOUNTING = "fas fa-file-invoice-dollar";

    public const string OMNIBUSACCOUNTING_FIXW = "fas fa-file-invoice-dollar fa-fw";

    /// <summary>
    /// fa-funnel-dollar is shared with SALE.
    /// </summary>
    public const string PACKAGEACCOUNTING = "fas fa-funnel-dollar";

    public const string PACKAGEACCOUNTING_FIXW = "fas fa-funnel-dollar fa-fw";

    public const string PACKAGECREDITING = "fas fa-comment-dollar";

    public const string PACKAGECREDITING_FIXW = "fas fa-comment-dollar fa-fw";

    public const string PATIENT = "fas fa-user-injured";

    public const string PATIENT_FIXW = "fas fa-user-injured fa-fw";

    public const string PATIENTACCOUNTING = "fas fa-file-invoice-dollar";

    public const string PATIENTACCOUNTING_FIXW = "fas fa-file-invoice-dollar fa-fw";

    /// <summary>
    /// All four ...ACCOUNTINGSERVICE constants (patient accounting, deposit, order, partial
    /// fulfilment) and MISC_COMPOSITION use fa-list-alt. They differ only by name, which lets each
    /// screen be restyled on its own later.
    /// </summary>
    public const string PATIENTACCOUNTINGACCOUNTINGSERVICE = "fas fa-list-alt";

    public const string PATIENTACCOUNTINGACCOUNTINGSERVICE_FIXW = "fas fa-list-alt fa-fw";

    public const string PATIENTALLERGY = "fas fa-allergies fa-fw";

    public const string PATIENTALLERGY_FIXW = "fas fa-allergies fa-fw";

    public const string PATIENTBABY = "fas fa-baby fa-fw";

    public const string PATIENTBABY_FIXW = "fas fa-baby fa-fw";

    public const string PATIENTAPPTITUDETESTLIMIT = "fas fa-text-width";

    public const string PATIENTAPPTITUDETESTLIMIT_FIXW = "fas fa-text-width fa-fw";

    /// <summary>
    /// PATIENTCASE uses a briefcase, while TARGETTYPE_PATIENTCASE further down uses business-time.
    /// The two names are not interchangeable when matching an icon to a patient case.
    /// </summary>
    public const string PATIENTCASE = "fas fa-briefcase";

    public const string PATIENTCASE_FIXW = "fas fa-briefcase fa-fw";

    public const string PATIENTCASEAMBULANCE = "fas fa-ambulance";

    public const string PATIENTCASEAMBULANCE_FIXW = "fas fa-ambulance fa-fw";

    public const string PATIENTCASEICD = "fas fa-diagnoses";

    public const string PATIENTCASEICD_FIXW = "fas fa-diagnoses fa-fw";

    /// <summary>
    /// fa-list-ol, a numbered list, also appears as SERVICE_PACKGAGE.
    /// </summary>
    public const string PATIENTCASESTAGE = "fas fa-list-ol";

    public const string PATIENTCASESTAGE_FIXW = "fas fa-list-ol fa-fw";

    public const string PATIENTCASESTATUS = "fas fa-battery-half";

    public const string PATIENTCASESTATUS_FIXW = "fas fa-battery-half fa-fw";

    /// <summary>
    /// fa-dollar-sign is shared with DEPOSITCREDITING.
    /// </summary>
    public const string PATIENTDEPOSIT = "fas fa-dollar-sign";

    public const string PATIENTDEPOSIT_FIXW = "fas fa-dollar-sign fa-fw";

    public const string PATIENTDEPOSITACCOUNTINGSERVICE = "fas fa-list-alt";

    public const string PATIENTDEPOSITACCOUNTINGSERVICE_FIXW = "fas fa-list-alt fa-fw";

    public const string PATIENTEXAM = "fas fa-hand-holding-medical";

    public const string PATIENTEXAM_FIXW = "fas fa-hand-holding-medical fa-fw";

    public const string PATIENTEXAMRESULT = "fas fa-poll";

    public const string PATIENTEXAMRESULT_FIXW = "fas fa-poll fa-fw";

    public const string PATIENTORDER = "fas fa-shopping-cart";

    public const string PATIENTORDER_FIXW = "fas fa-shopping-cart fa-fw";

    public const string PATIENTORDERACCOUNTINGSERVICE = "fas fa-list-alt";

    public const string PATIENTORDERACCOUNTINGSERVICE_FIXW = "fas fa-list-alt fa-fw";

    public const string PATIENTPARTIALFULFILMENT = "fas fa-file-invoice-dollar";

    public const string PATIENTPARTIALFULFILMENT_FIXW = "fas fa-file-invoice-dollar fa-fw";

    public const string PATIENTPARTIALFULFILMENTACCOUNTINGSERVICE = "fas fa-list-alt";

    public const string PATIENTPARTIALFULFILMENTACCOUNTINGSERVICE_FIXW = "fas fa-list-alt fa-fw";

    /// <summary>
    /// fa-vials, plural, is also TARGETTYPE_PATIENTSAMPLE, whereas SAMPLETYPE uses the singular
    /// fa-vial.
    /// </summary>
    public const string PATIENTSAMPLE = "fas fa-vials";

    public const string PATIENTSAMPLE_FIXW = "fas fa-vials fa-fw";

    public const string PATIENTPILLS = "fas fa-pills";

    public const string PATIENTPILLS_FIXW = "fas fa-pills fa-fw";

    public const string PATIENTVACCINE = "fas fa-syringe";

    public const string PATIENTVACCINE_FIXW = "fas fa-syringe fa-fw";

    public const string PLAN = "fa-solid fa-laptop-medical";

    public const string POSTIT = "fas fa-sticky-note";

    public const string POSTIT_FIXW = "fas fa-sticky-note fa-fw";

    public const string PRESCRIPTION = "fas fa-prescription";

    public const string PRESCRIPTION_FIXW = "fas fa-prescription fa-fw";

    /// <summary>
    /// Same book-medical glyph as MASTERBOARD, written with the long fa-solid prefix instead of
    /// fas. The two spellings select the same solid style.
    /// </summary>
    public const string PROTOCOL = "fa-solid fa-book-medical";

    public const string RESPONSIBLE_PERSON = "fas fa-users";

    public const string RESPONSIBLE_PERSON_FIXW = "fas fa-users fa-fw";

    public const string SALE = "fas fa-funnel-dollar";

    public const string SALE_FIXW = "fas fa-funnel-dollar fa-fw";

    public const string SALECREDITING = "fas fa-comment-dollar";

    public const string SALECREDITING_FIXW = "fas fa-comment-dollar fa-fw";

    public const string SAMPLEINTERSECTION = "fas fa-ellipsis-h";

    public const string SAMPLEINTERSECTION_FIXW = "fas fa-ellipsis-h fa-fw";

    public const string SAMPLETYPE = "fas fa-vial";

    public const string SAMPLETYPE_FIXW = "fas fa-vial fa-fw";

    public const string SERVICE_BASIC = "";

    public const string SERVICE_BASIC_FIXW = "";

    /// <summary>
    /// Names spelled as they stand. The optional package uses an unordered list (list-ul) and the
    /// package uses a numbered list (list-ol), which is how the two service kinds are told apart
    /// visually.
    /// </summary>
    public const string SERVICE_OPTIONALPACKGAGE = "fas fa-list-ul";

    public const string SERVICE_OPTIONALPACKGAGE_FIXW = "fas fa-list-ul fa-fw";

    public const string SERVICE_PACKGAGE = "fas fa-list-ol";

    public const string SERVICE_PACKGAGE_FIXW = "fas fa-list-ol fa-fw";

    /// <summary>
    /// fa-percentage is shared with TIMESHEET_PERCENTAGE.
    /// </summary>
    public const string SERVICEDISCOUNT = "fas fa-percentage";

    public const string SERVICEDISCOUNT_FIXW = "fas fa-percentage fa-fw";

    public const string SPECIALTY = "fas fa-user-md";

    public const string SPECIALTY_FIXW = "fas fa-user-md fa-fw";

    public const string TARIFFUSERGROUP = "fas fa-hand-holding-usd";

    public const string TARIFFUSERGROUP_FIXW = "fas fa-hand-holding-usd fa-fw";

    public const string TUMORBOARD = "fas fa-chalkboard-teacher";

    public const string TUMORBOARD_FIXW = "fas fa-chalkboard-teacher fa-fw";

    public const string TUMORBOARDFORM = "fas fa-copy";

    public const string TUMORBOARDFORM_FIXW = "fas fa-copy fa-fw";

    public const string TUMORBOARDMEMBER = "fas fa-user-tag";

    public const string TUMORBOARDMEMBER_FIXW = "fas fa-user-tag fa-fw";

    public const string TUMORBOARDREPORTFORM = "fas fa-file-export";

    public const string TUMORBOARDREPORTFORM_FIXW = "fas fa-file-export fa-fw";

    public const string TUMORBOARDREQUESTFORM = "fas fa-file-import";

    public const string TUMORBOARDREQUESTFORM_FIXW = "fas fa-file-import fa-fw";

    public const string USERACCOUNT = "fas fa-user";

    public const string USERACCOUNT_FIXW = "fas fa-user fa-fw";

    public const string LOCK_FIXW = "fas fa-lock";

    /// <summary>
    /// CALENDAR has the same value as MISC_DATE. Within the CALENDAR_ group, ADD and DELETE use
    /// calendar-plus and calendar-minus, and LEAVE uses calendar-times, the same value as
    /// TIMESHEET_LEAVE.
    /// </summary>
    public const string CALENDAR = "fas fa-calendar";

    public const string CALENDAR_FIXW = "fas fa-calendar fa-fw";

    public const string CALENDAR_ADD = "fas fa-calendar-plus";

    public const string CALENDAR_ADD_FIXW = "fas fa-calendar-plus fa-fw";

    public const string CALENDAR_DELETE = "fas fa-calendar-minus";

    public const string CALENDAR_DELETE_FIXW = "fas fa-calendar-minus fa-fw";

    public const string CALENDAR_HOLIDAY = "fas fa-glass-cheers";

    public const string CALENDAR_HOLIDAY_FIXW = "fas fa-glass-cheers fa-fw";

    public const string CALENDAR_LEAVE = "fas fa-calendar-times";

    public const string CALENDAR_LEAVE_FIXW = "fas fa-calendar-times fa-fw";

    /// <summary>
    /// Week navigation reuses the plain arrow glyphs also found in MISC_ARROW_RIGHT,
    /// MISC_ARROW_LEFT and OPERATION_BACK.
    /// </summary>
    public const string CALENDAR_NEXTWEEK = "fas fa-arrow-right";

    public const string CALENDAR_NEXTWEEK_FIXW = "fas fa-arrow-right fa-fw";

    public const string CALENDAR_PREVWEEK = "fas fa-arrow-left";

    public const string CALENDAR_PREVWEEK_FIXW = "fas fa-arrow-left fa-fw";

    public const string CALENDAR_RESTDAY = "fas fa-cloud-sun";

    public const string CALENDAR_RESTDAY_FIXW = "fas fa-cloud-sun fa-fw";

    /// <summary>
    /// Same crosshairs glyph as EXAMTARGETTYPE.
    /// </summary>
    public const string CALENDAR_TODAY = "fas fa-crosshairs";

    public const string CALENDAR_TODAY_FIXW = "fas fa-crosshairs fa-fw";

    public const string CALENDAR_WORKINGDAY = "";

    public const string CALENDAR_WORKINGDAY_FIXW = "";

    /// <summary>
    /// One pair per message level. DEBUG uses the bare info glyph while INFO uses info-circle.
    /// ERROR uses exclamation-circle, FATAL uses exclamation-triangle, and WARNING uses the bare
    /// exclamation, so the levels stay distinguishable by shape alone.
    /// </summary>
    public const string MESSAGE_DEBUG = "fas fa-info";

    public const string MESSAGE_DEBUG_FIXW = "fas fa-info fa-fw";

    public const string MESSAGE_ERROR = "fas fa-exclamation-circle";

    public const string MESSAGE_ERROR_FIXW = "fas fa-exclamation-circle fa-fw";

    public const string MESSAGE_FATAL = "fas fa-exclamation-triangle";

    public const string MESSAGE_FATAL_FIXW = "fas fa-exclamation-triangle fa-fw";

    public const string MESSAGE_INFO = "fas fa-info-circle";

    public const string MESSAGE_INFO_FIXW = "fas fa-info-circle fa-fw";

    /// <summary>
    /// fa-check is shared with STATUS_BOOL_VALID.
    /// </summary>
    public const string MESSAGE_SUCCESS = "fas fa-check";

    public const string MESSAGE_SUCCESS_FIXW = "fas fa-check fa-fw";

    public const string MESSAGE_X = "fas fa-x";

    public const string MESSAGE_X_FIXW = "fas fa-x fa-fw";

    public const string MESSAGE_WARNING = "fas fa-exclamation";

    public const string MESSAGE_WARNING_FIXW = "fas fa-exclamation fa-fw";

    /// <summary>
    /// The four MISC arrow pairs cover down, left, right and up. The same glyphs recur in
    /// OPERATION_MOVEDOWN, OPERATION_MOVEUP, OPERATION_SCROLLTOTOP and OPERATION_BACK.
    /// </summary>
    public const string MISC_ARROW_DOWN = "fas fa-arrow-down";

    public const string MISC_ARROW_DOWN_FIXW = "fas fa-arrow-down fa-fw";

    public const string MISC_ARROW_LEFT = "fas fa-arrow-left";

    public const string MISC_ARROW_LEFT_FIXW = "fas fa-arrow-left fa-fw";

    public const string MISC_ARROW_RIGHT = "fas fa-arrow-right";

    public const string MISC_ARROW_RIGHT_FIXW = "fas fa-arrow-right fa-fw";

    public const string MISC_ARROW_UP = "fas fa-arrow-up";

    public const string MISC_ARROW_UP_FIXW = "fas fa-arrow-up fa-fw";

    public const string MISC_CIRCLE = "fas fa-circle";

    public const string MISC_CIRCLE_FIXW = "fas fa-circle fa-fw";

    public const string MISC_COMPOSITION = "fas fa-list-alt";

    public const string MISC_COMPOSITION_FIXW = "fas fa-list-alt fa-fw";

    public const string MISC_CURRENTFORM = "fas fa-id-card";

    public const string MISC_CURRENTFORM_FIXW = "fas fa-id-card fa-fw";

    public const string MISC_DATE = "fas fa-calendar";

    public const string MISC_DATE_FIXW = "fas fa-calendar fa-fw";

    public const string MISC_EMAILADDRESS = "fas fa-at";

    public const string MISC_EMAILADDRESS_FIXW = "fas fa-at fa-fw";

    /// <summary>
    /// MISC_ERROR and MISC_INFO repeat MESSAGE_ERROR and MESSAGE_INFO as separate literals.
    /// </summary>
    public const string MISC_ERROR = "fas fa-exclamation-circle";

    public const string MISC_ERROR_FIXW = "fas fa-exclamation-circle fa-fw";

    public const string MISC_INFO = "fas fa-info-circle";

    public const string MISC_INFO_FIXW = "fas fa-info-circle fa-fw";

    public const string MISC_LINK = "fas fa-link";

    public const string MISC_LINK_FIXW = "fas fa-link fa-fw";

    public const string MISC_MOBILE = "fas fa-mobile-alt";

    public const string MISC_MOBILE_FIXW = "fas fa-mobile-alt fa-fw";

    public const string MISC_PERMISSION = "fas fa-tags";

    public const string MISC_PERMISSION_FIXW = "fas fa-tags fa-fw";

    public const string MISC_PHONE = "fas fa-phone";

    public const string MISC_PHONE_FIXW = "fas fa-phone fa-fw";

    public const string MISC_QUESTION = "fas fa-question-circle";

    public const string MISC_QUESTION_FIXW = "fas fa-question-circle fa-fw";

    public const string MISC_REFERENCE = "fas fa-project-diagram";

    public const string MISC_REFERENCE_FIXW = "fas fa-project-diagram fa-fw";

    public const string MISC_ROWID = "fas fa-hashtag";

    public const string MISC_ROWID_FIXW = "fas fa-hashtag fa-fw";

    public const string MISC_SPEED = "fas fa-stopwatch";

    public const string MISC_SPEED_FIXW = "fas fa-stopwatch fa-fw";

    public const string MISC_TIME = "fas fa-clock";

    public const string MISC_TIME_FIXW = "fas fa-clock fa-fw";

    /// <summary>
    /// Eye and eye-slash form a show/hide pair without fixed-width twins. fa-eye is also
    /// OPERATION_PREVIEW.
    /// </summary>
    public const string MISC_EYE_FILL = "fas fa-eye";
    public const string MISC_EYE_SLASH = "fas fa-eye-slash";

    public const string MISC_SLIDERS = "fas fa-sliders";

    /// <summary>
    /// Operation icons for toolbar and row actions, one pair per action, kept in alphabetical order
    /// by name.
    /// </summary>
    public const string OPERATION_ADD = "fas fa-plus";

    public const string OPERATION_ADD_FIXW = "fas fa-plus fa-fw";

    public const string OPERATION_BACK = "fas fa-arrow-left";

    public const string OPERATION_BACK_FIXW = "fas fa-arrow-left fa-fw";

    public const string OPERATION_CHANGE_APPLICATION = "fas fa-exchange-alt";

    public const string OPERATION_CHANGE_APPLICATION_FIXW = "fas fa-exchange-alt fa-fw";

    public const string OPERATION_CHANGE_STATUS = "fas fa-exchange-alt";

    public const string OPERATION_CHANGE_STATUS_FIXW = "fas fa-exchange-alt fa-fw";

    public const string OPERATION_CLEARFORM = "fas fa-ban";

    public const string OPERATION_CLEARFORM_FIXW = "fas fa-ban fa-fw";

    public const string OPERATION_CLONE = "fas fa-clone";

    public const string OPERATION_CLONE_FIXW = "fas fa-clone fa-fw";

    public const string OPERATION_CLOSE = "fas fa-times";

    public const string OPERATION_CLOSE_FIXW = "fas fa-times fa-fw";

    /// <summary>
    /// COLLAPSE (caret-right) and EXPAND (caret-down) are used as a pair for a toggle. The caret
    /// points right while content is collapsed and down while it is expanded.
    /// </summary>
    public const string OPERATION_COLLAPSE = "fas fa-caret-right";

    public const string OPERATION_COLLAPSE_FIXW = "fas fa-caret-right fa-fw";

    /// <summary>
    /// Name spelled as it stands.
    /// </summary>
    public const string OPERATION_COPY2CLIBBOARD = "fas fa-clipboard";

    public const string OPERATION_COPY2CLIBBOARD_FIXW = "fas fa-clipboard fa-fw";

    public const string OPERATION_COPYDATAROW = "fas fa-arrow-circle-down";

    public const string OPERATION_COPYDATAROW_FIXW = "fas fa-arrow-circle-down fa-fw";

    public const string OPERATION_DELETE = "fas fa-trash";

    public const string OPERATION_DELETE_FIXW = "fas fa-trash fa-fw";

    public const string OPERATION_DEPERSONALIZE = "fas fa-user-secret";

    public const string OPERATION_DEPERSONALIZE_FIXW = "fas fa-user-secret fa-fw";

    public const string OPERATION_DOWNLOAD = "fas fa-file-download";

    public const string OPERATION_DOWNLOAD_FIXW = "fas fa-file-download fa-fw";

    public const string OPERATION_EDIT = "fas fa-edit";

    public const string OPERATION_EDIT_FIXW = "fas fa-edit fa-fw";

    public const string OPERATION_EXPAND = "fas fa-caret-down";

    public const string OPERATION_EXPAND_FIXW = "fas fa-caret-down fa-fw";

    public const string OPERATION_FILEEXPORT = "fas fa-file-export";

    public const string OPERATION_FILEEXPORT_FIXW = "fas fa-file-export fa-fw";

    public const string OPERATION_FILTER = "fas fa-filter";

    public const string OPERATION_FILTER_FIXW = "fas fa-filter fa-fw";

    /// <summary>
    /// MAKEFAVORITE uses the solid star while REVOKEFAVORITE uses far, the regular outline style of
    /// the same fa-star glyph. STATUS_FAVORITE and STATUS_NOTFAVORITE repeat this filled/outline
    /// split.
    /// </summary>
    public const string OPERATION_MAKEFAVORITE = "fas fa-star";

    public const string OPERATION_MAKEFAVORITE_FIXW = "fas fa-star fa-fw";

    public const string OPERATION_MORE = "fas fa-ellipsis-h";

    public const string OPERATION_MORE_FIXW = "fas fa-ellipsis-h fa-fw";

    public const string OPERATION_MOVEDOWN = "fas fa-arrow-down";

    public const string OPERATION_MOVEDOWN_FIXW = "fas fa-arrow-down fa-fw";

    public const string OPERATION_MOVEUP = "fas fa-arrow-up";

    public const string OPERATION_MOVEUP_FIXW = "fas fa-arrow-up fa-fw";

    /// <summary>
    /// Identical to OPERATION_EDIT, so single edits and multi-edits look the same.
    /// </summary>
    public const string OPERATION_MULTIEDIT = "fas fa-edit";

    public const string OPERATION_MULTIEDIT_FIXW = "fas fa-edit fa-fw";

    public const string OPERATION_OPEN = "fas fa-folder-open";

    public const string OPERATION_OPEN_FIXW = "fas fa-folder-open fa-fw";

    public const string OPERATION_PREVIEW = "fas fa-eye";

    public const string OPERATION_PREVIEW_FIXW = "fas fa-eye fa-fw";

    public const string OPERATION_REDO = "fas fa-redo";

    public const string OPERATION_REDO_FIXW = "fas fa-redo fa-fw";

    public const string OPERATION_REVOKEFAVORITE = "far fa-star";

    public const string OPERATION_REVOKEFAVORITE_FIXW = "far fa-star fa-fw";

    public const string OPERATION_SAVE = "fas fa-save";

    public const string OPERATION_SAVE_FIXW = "fas fa-save fa-fw";

    public const string OPERATION_SCROLLTOTOP = "fas fa-arrow-up";

    public const string OPERATION_SCROLLTOTOP_FIXW = "fas fa-arrow-up fa-fw";

    public const string OPERATION_SEARCH = "fas fa-search";

    public const string OPERATION_SEARCH_FIXW = "fas fa-search fa-fw";

    public const string OPERATION_SEARCH_PLUS = "fas fa-search-plus";

    public const string OPERATION_SEARCH_PLUS_FIXW = "fas fa-search-plus fa-fw";


    public const string OPERATION_SEARCH_MINUS = "fas fa-search-minus";

    public const string OPERATION_SEARCH_MINUS_FIXW = "fas fa-search-minus fa-fw";

    /// <summary>
    /// START and STARTNEW both use fa-play.
    /// </summary>
    public const string OPERATION_START = "fas fa-play";

    public const string OPERATION_START_FIXW = "fas fa-play fa-fw";

    public const string OPERATION_STARTNEW = "fas fa-play";

    public const string OPERATION_STARTNEW_FIXW = "fas fa-play fa-fw";

    public const string OPERATION_STOP = "fas fa-stop";

    public const string OPERATION_STOP_FIXW = "fas fa-stop fa-fw";

    public const string OPERATION_UNDELETE = "fas fa-trash-restore";

    public const string OPERATION_UNDELETE_FIXW = "fas fa-trash-restore fa-fw";

    public const string OPERATION_UPLOAD = "fas fa-cloud-upload-alt";

    public const string OPERATION_UPLOAD_FIXW = "fas fa-cloud-upload-alt fa-fw";

    /// <summary>
    /// ZOOMCLEAR reuses OPERATION_CLOSE's times glyph, and ZOOMSELECT reuses OPERATION_OPEN's
    /// folder-open.
    /// </summary>
    public const string OPERATION_ZOOMCLEAR = "fas fa-times";

    public const string OPERATION_ZOOMCLEAR_FIXW = "fas fa-times fa-fw";

    public const string OPERATION_ZOOMSELECT = "fas fa-folder-open";

    public const string OPERATION_ZOOMSELECT_FIXW = "fas fa-folder-open fa-fw";

    /// <summary>
    /// First and last page use step-backward and step-forward, which have a bar at the edge.
    /// Previous and next use angle-left and angle-right, so jumping to an end looks different from
    /// moving one page.
    /// </summary>
    public const string PAGINATION_FIRSTPAGE = "fas fa-step-backward";

    public const string PAGINATION_FIRSTPAGE_FIXW = "fas fa-step-backward fa-fw";

    public const string PAGINATION_LASTPAGE = "fas fa-step-forward";

    public const string PAGINATION_LASTPAGE_FIXW = "fas fa-step-forward fa-fw";

    public const string PAGINATION_NEXTPAGE = "fas fa-angle-right";

    public const string PAGINATION_NEXTPAGE_FIXW = "fas fa-angle-right fa-fw";

    public const string PAGINATION_PREVIOUSPAGE = "fas fa-angle-left";

    public const string PAGINATION_PREVIOUSPAGE_FIXW = "fas fa-angle-left fa-fw";

    /// <summary>
    /// Relevance levels map to how full the thermometer is: ZERO empty, WEAK quarter, MODERATE
    /// half, STRONG three-quarters, MAX full. The constants are declared alphabetically rather than
    /// in that order.
    /// </summary>
    public const string RELEVANCE_MAX = "fas fa-thermometer-full fa-fw";

    public const string RELEVANCE_MAX_FIXW = "fas fa-thermometer-full fa-fw";

    public const string RELEVANCE_MODERATE = "fas fa-thermometer-half fa-fw";

    public const string RELEVANCE_MODERATE_FIXW = "fas fa-thermometer-half fa-fw";

    public const string RELEVANCE_STRONG = "fas fa-thermometer-three-quarters fa-fw";

    public const string RELEVANCE_STRONG_FIXW = "fas fa-thermometer-three-quarters fa-fw";

    public const string RELEVANCE_WEAK = "fas fa-thermometer-quarter fa-fw";

    public const string RELEVANCE_WEAK_FIXW = "fas fa-thermometer-quarter fa-fw";

    public const string RELEVANCE_ZERO = "fas fa-thermometer-empty fa-fw";

    public const string RELEVANCE_ZERO_FIXW = "fas fa-thermometer-empty fa-fw";

    /// <summary>
    /// fa-ban is shared with OPERATION_CLEARFORM.
    /// </summary>
    public const string STATUS_BANNED = "fas fa-ban";

    public const string STATUS_BANNED_FIXW = "fas fa-ban fa-fw";

    /// <summary>
    /// Boolean display uses times for false, the same glyph as OPERATION_CLOSE, and check for true,
    /// the same glyph as MESSAGE_SUCCESS.
    /// </summary>
    public const string STATUS_BOOL_INVALID = "fas fa-times";

    public const string STATUS_BOOL_INVALID_FIXW = "fas fa-times fa-fw";

    public const string STATUS_BOOL_VALID = "fas fa-check";

    public const string STATUS_BOOL_VALID_FIXW = "fas fa-check fa-fw";

    public const string STATUS_FAVORITE = "fas fa-star";

    public const string STATUS_FAVORITE_FIXW = "fas fa-star fa-fw";

    public const string STATUS_NOTFAVORITE = "far fa-star";

    public const string STATUS_NOTFAVORITE_FIXW = "far fa-star fa-fw";

    /// <summary>
    /// Bare question glyph, distinct from MISC_QUESTION's question-circle.
    /// </summary>
    public const string STATUS_TITLE = "fas fa-question";

    public const string STATUS_TITLE_FIXW = "fas fa-question fa-fw";

    /// <summary>
    /// Name spelled as it stands. fa-wallet is shared with TIMESHEET_COSTCENTER.
    /// </summary>
    public const string SYSTEMAPRAMETER_FINANCIAL = "fas fa-wallet";

    public const string SYSTEMAPRAMETER_FINANCIAL_FIXW = "fas fa-wallet fa-fw";

    /// <summary>
    /// Same cloud-upload-alt glyph as OPERATION_UPLOAD.
    /// </summary>
    public const string SYSTEMPARAMETER_EESZT = "fas fa-cloud-upload-alt";

    public const string SYSTEMPARAMETER_EESZT_FIXW = "fas fa-cloud-upload-alt fa-fw";

    public const string SYSTEMPARAMETER_GENERAL = "fas fa-cogs";

    public const string SYSTEMPARAMETER_GENERAL_FIXW = "fas fa-cogs fa-fw";

    public const string SYSTEMPARAMETER_HEALTHCARE = "fas fa-heartbeat";

    public const string SYSTEMPARAMETER_HEALTHCARE_FIXW = "fas fa-heartbeat fa-fw";

    public const string SYSTEMPARAMETER_MASTER = "fas fa-tools";

    public const string SYSTEMPARAMETER_MASTER_FIXW = "fas fa-tools fa-fw";

    public const string SYSTEMPARAMETER_MITARASERVICE = "fas fa-server";

    public const string SYSTEMPARAMETER_MITARASERVICE_FIXW = "fas fa-server fa-fw";

    public const string SYSTEMPARAMETER_SSO = "fas fa-user-lock";

    public const string SYSTEMPARAMETER_SSO_FIXW = "fas fa-user-lock fa-fw";

    public const string SYSTEMPARAMETER_TIMESHEET = "fas fa-user-clock";

    public const string SYSTEMPARAMETER_TIMESHEET_FIXW = "fas fa-user-clock fa-fw";

    public const string SYSTEMPARAMETER_VERSION = "fas fa-cog";
    public const string SYSTEMPARAMETER_VERSION_FIXW = "fas fa-circle-info";

    /// <summary>
    /// Target-type icons mostly reuse the entity icons: LEAD, PATIENT, PATIENTSAMPLE and TUMORBOARD
    /// match their entity constants. PATIENTCASE instead uses business-time, the
    /// DEADLINE_CALCULATION glyph, and PATIENTCASESTAGE uses stream rather than list-ol.
    /// </summary>
    public const string TARGETTYPE_LEAD = "fas fa-headset";

    public const string TARGETTYPE_LEAD_FIXW = "fas fa-headset fa-fw";

    public const string TARGETTYPE_PATIENT = "fas fa-user-injured";

    public const string TARGETTYPE_PATIENT_FIXW = "fas fa-user-injured fa-fw";

    public const string TARGETTYPE_PATIENTCASE = "fas fa-business-time";

    public const string TARGETTYPE_PATIENTCASE_FIXW = "fas fa-business-time fa-fw";

    public const string TARGETTYPE_PATIENTCASESTAGE = "fas fa-stream";

    public const string TARGETTYPE_PATIENTCASESTAGE_FIXW = "fas fa-stream fa-fw";

    public const string TARGETTYPE_PATIENTSAMPLE = "fas fa-vials";

    public const string TARGETTYPE_PATIENTSAMPLE_FIXW = "fas fa-vials fa-fw";

    public const string TARGETTYPE_TUMORBOARD = "fas fa-chalkboard-teacher";

    public const string TARGETTYPE_TUMORBOARD_FIXW = "fas fa-chalkboard-teacher fa-fw";

    /// <summary>
    /// exclamation-triangle is the same glyph as MESSAGE_FATAL.
    /// </summary>
    public const string TARGETTYPE_UNKNOWN_KEY = "fas fa-exclamation-triangle";

    public const string TARGETTYPE_UNKNOWN_KEY_FIXW = "fas fa-exclamation-triangle fa-fw";

    /// <summary>
    /// Timesheet screens. EMPLOYEE shares user-clock with SYSTEMPARAMETER_TIMESHEET, WORKITEM
    /// shares tasks with CHECKLIST, and WORKSCHEDULE shares id-card with MISC_CURRENTFORM.
    /// </summary>
    public const string TIMESHEET_CALENDAR = "fas fa-calendar-week";

    public const string TIMESHEET_CALENDAR_FIXW = "fas fa-calendar-week fa-fw";

    public const string TIMESHEET_COSTCENTER = "fas fa-wallet";

    public const string TIMESHEET_COSTCENTER_FIXW = "fas fa-wallet fa-fw";

    public const string TIMESHEET_DASHBOARD = "fas fa-chart-bar";

    public const string TIMESHEET_DASHBOARD_FIXW = "fas fa-chart-bar fa-fw";

    public const string TIMESHEET_DEPARTMENT = "fas fa-sitemap";

    public const string TIMESHEET_DEPARTMENT_FIXW = "fas fa-sitemap fa-fw";

    public const string TIMESHEET_EMPLOYEE = "fas fa-user-clock";

    public const string TIMESHEET_EMPLOYEE_FIXW = "fas fa-user-clock fa-fw";

    public const string TIMESHEET_LEAVE = "fas fa-calendar-times";

    public const string TIMESHEET_LEAVE_FIXW = "fas fa-calendar-times fa-fw";

    public const string TIMESHEET_LEAVESETUP = "fas fa-user-cog";

    public const string TIMESHEET_LEAVESETUP_FIXW = "fas fa-user-cog fa-fw";

    public const string TIMESHEET_PERCENTAGE = "fas fa-percentage";

    public const string TIMESHEET_PERCENTAGE_FIXW = "fas fa-percentage fa-fw";

    public const string TIMESHEET_PREVIOUSWORKITEMS = "fas fa-sort-numeric-up-alt";

    public const string TIMESHEET_PREVIOUSWORKITEMS_FIXW = "fas fa-sort-numeric-up-alt fa-fw";

    /// <summary>
    /// PRODUCT uses the single cube and PROJECT the plural cubes, so a project reads as a group of
    /// products.
    /// </summary>
    public const string TIMESHEET_PRODUCT = "fas fa-cube";

    public const string TIMESHEET_PRODUCT_FIXW = "fas fa-cube fa-fw";

    public const string TIMESHEET_PROJECT = "fas fa-cubes";

    public const string TIMESHEET_PROJECT_FIXW = "fas fa-cubes fa-fw";

    /// <summary>
    /// fab again selects the brands set, because the stack-overflow glyph exists only among brand
    /// icons.
    /// </summary>
    public const string TIMESHEET_TASK = "fab fa-stack-overflow";

    public const string TIMESHEET_TASK_FIXW = "fab fa-stack-overflow fa-fw";

    public const string TIMESHEET_WORKITEM = "fas fa-tasks";

    public const string TIMESHEET_WORKITEM_FIXW = "fas fa-tasks fa-fw";

    /// <summary>
    /// Uses map-marker-alt, a single pin, which differs from ADDRESS's map-marked-alt.
    /// </summary>
    public const string TIMESHEET_WORKPLACE = "fas fa-map-marker-alt";

    public const string TIMESHEET_WORKPLACE_FIXW = "fas fa-map-marker-alt fa-fw";

    public const string TIMESHEET_WORKSCHEDULE = "fas fa-id-card";

    public const string TIMESHEET_WORKSCHEDULE_FIXW = "fas fa-id-card fa-fw";

    public const string TIMESHEET_WORKSPACE = "fas fa-desktop";

    public const string TIMESHEET_WORKSPACE_FIXW = "fas fa-desktop fa-fw";



}
