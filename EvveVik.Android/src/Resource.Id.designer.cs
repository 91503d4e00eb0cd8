#pragma warning disable 1591

namespace EvveVik.Android {
	
	
	public partial class Resource {
		
		public partial class Id {
			
			public const int abseneceView = 2131230776;
			
			public const int accelerate = 2131230777;
			
			public const int accessibility_action_clickable_span = 2131230778;
			
			public const int accessibility_custom_action_0 = 2131230779;
			
			public const int accessibility_custom_action_1 = 2131230780;
			
			public const int accessibility_custom_action_10 = 2131230781;
			
			public const int accessibility_custom_action_11 = 2131230782;
			
			public const int accessibility_custom_action_12 = 2131230783;
			
			public const int accessibility_custom_action_13 = 2131230784;
			
			public const int accessibility_custom_action_14 = 2131230785;
			
			public const int accessibility_custom_action_15 = 2131230786;
			
			public const int accessibility_custom_action_16 = 2131230787;
			
			public const int accessibility_custom_action_17 = 2131230788;
			
			public const int accessibility_custom_action_18 = 2131230789;
			
			public const int accessibility_custom_action_19 = 2131230790;
			
			public const int accessibility_custom_action_2 = 2131230791;
			
			public const int accessibility_custom_action_20 = 2131230792;
			
			public const int accessibility_custom_action_21 = 2131230793;
			
			public const int accessibility_custom_action_22 = 2131230794;
			
			public const int accessibility_custom_action_23 = 2131230795;
			
			public const int accessibility_custom_action_24 = 2131230796;
			
			public const int accessibility_custom_action_25 = 2131230797;
			
			public const int accessibility_custom_action_26 = 2131230798;
			
			public const int accessibility_custom_action_27 = 2131230799;
			
			public const int accessibility_custom_action_28 = 2131230800;
			
			public const int accessibility_custom_action_29 = 2131230801;
			
			public const int accessibility_custom_action_3 = 2131230802;
			
			public const int accessibility_custom_action_30 = 2131230803;
			
			public const int accessibility_custom_action_31 = 2131230804;
			
			public const int accessibility_custom_action_4 = 2131230805;
			
			public const int accessibility_custom_action_5 = 2131230806;
			
			public const int accessibility_custom_action_6 = 2131230807;
			
			public const int accessibility_custom_action_7 = 2131230808;
			
			public const int accessibility_custom_action_8 = 2131230809;
			
			public const int accessibility_custom_action_9 = 2131230810;
			
			public const int action0 = 2131230811;
			
			public const int actionDate = 2131230812;
			
			public const int actionDown = 2131230813;
			
			public const int actionDownUp = 2131230814;
			
			public const int actionName = 2131230815;
			
			public const int actions = 2131230834;
			
			public const int actionUp = 2131230816;
			
			public const int action_bar = 2131230817;
			
			public const int action_bar_activity_content = 2131230818;
			
			public const int action_bar_container = 2131230819;
			
			public const int action_bar_root = 2131230820;
			
			public const int action_bar_spinner = 2131230821;
			
			public const int action_bar_subtitle = 2131230822;
			
			public const int action_bar_title = 2131230823;
			
			public const int action_container = 2131230824;
			
			public const int action_context_bar = 2131230825;
			
			public const int action_divider = 2131230826;
			
			public const int action_image = 2131230827;
			
			public const int action_menu_divider = 2131230828;
			
			public const int action_menu_presenter = 2131230829;
			
			public const int action_mode_bar = 2131230830;
			
			public const int action_mode_bar_stub = 2131230831;
			
			public const int action_mode_close_button = 2131230832;
			
			public const int action_text = 2131230833;
			
			public const int active = 2131230835;
			
			public const int activity_chooser_view_content = 2131230836;
			
			public const int add = 2131230837;
			
			public const int AddNewIncident = 2131230721;
			
			public const int alertTitle = 2131230838;
			
			public const int aligned = 2131230839;
			
			public const int all = 2131230840;
			
			public const int allStates = 2131230841;
			
			public const int ALT = 2131230720;
			
			public const int always = 2131230842;
			
			public const int animateToEnd = 2131230843;
			
			public const int animateToStart = 2131230844;
			
			public const int anticipate = 2131230846;
			
			public const int antiClockwise = 2131230845;
			
			public const int apId = 2131230847;
			
			public const int app_bar = 2131230848;
			
			public const int areaText = 2131230849;
			
			public const int arrow = 2131230850;
			
			public const int asConfigured = 2131230851;
			
			public const int async = 2131230852;
			
			public const int attendanceTab = 2131230853;
			
			public const int auto = 2131230854;
			
			public const int autoComplete = 2131230855;
			
			public const int autoCompleteToEnd = 2131230856;
			
			public const int autoCompleteToStart = 2131230857;
			
			public const int autocomplete_search = 2131230858;
			
			public const int barrier = 2131230859;
			
			public const int baseline = 2131230860;
			
			public const int beginning = 2131230862;
			
			public const int beginOnFirstDraw = 2131230861;
			
			public const int bestChoice = 2131230863;
			
			public const int BetweenTicks = 2131230724;
			
			public const int Block = 2131230725;
			
			public const int blocking = 2131230864;
			
			public const int bottom = 2131230865;
			
			public const int Bottom = 2131230726;
			
			public const int bottomMessage = 2131230866;
			
			public const int bottomView = 2131230867;
			
			public const int BOTTOM_END = 2131230722;
			
			public const int bottom_navigation = 2131230868;
			
			public const int bottom_sheet_camera = 2131230869;
			
			public const int bottom_sheet_cancel = 2131230870;
			
			public const int bottom_sheet_photo = 2131230871;
			
			public const int BOTTOM_START = 2131230723;
			
			public const int bottom_to_top = 2131230872;
			
			public const int bounce = 2131230873;
			
			public const int bounceBoth = 2131230874;
			
			public const int bounceEnd = 2131230875;
			
			public const int bounceStart = 2131230876;
			
			public const int browser_actions_header_text = 2131230877;
			
			public const int browser_actions_menu_items = 2131230880;
			
			public const int browser_actions_menu_item_icon = 2131230878;
			
			public const int browser_actions_menu_item_text = 2131230879;
			
			public const int browser_actions_menu_view = 2131230881;
			
			public const int btnCancel = 2131230882;
			
			public const int btnclear = 2131230893;
			
			public const int btnCompose = 2131230883;
			
			public const int btnNexts = 2131230884;
			
			public const int btnOk = 2131230885;
			
			public const int btnPrev = 2131230886;
			
			public const int btnRemove = 2131230887;
			
			public const int btnRetry = 2131230888;
			
			public const int btnSelectAll = 2131230889;
			
			public const int btnSubmit = 2131230890;
			
			public const int btnVerify = 2131230891;
			
			public const int btn_swipetosend = 2131230892;
			
			public const int buttonPanel = 2131230894;
			
			public const int cache_measures = 2131230895;
			
			public const int calendarView = 2131230896;
			
			public const int cancel = 2131230897;
			
			public const int cancel_action = 2131230898;
			
			public const int cancel_button = 2131230899;
			
			public const int carryVelocity = 2131230900;
			
			public const int center = 2131230901;
			
			public const int center_horizontal = 2131230902;
			
			public const int center_vertical = 2131230903;
			
			public const int chain = 2131230904;
			
			public const int chains = 2131230905;
			
			public const int chart_data_point_content_container = 2131230906;
			
			public const int chart_layout_root = 2131230907;
			
			public const int chart_tooltip_category = 2131230908;
			
			public const int chart_tooltip_pointer = 2131230909;
			
			public const int chart_tooltip_value = 2131230910;
			
			public const int chart_trackball_category = 2131230911;
			
			public const int chart_trackball_value = 2131230912;
			
			public const int checkbox = 2131230913;
			
			public const int @checked = 2131230914;
			
			public const int chip = 2131230915;
			
			public const int chip_group = 2131230916;
			
			public const int chk_Contact = 2131230917;
			
			public const int chk_DontShow = 2131230918;
			
			public const int chronometer = 2131230919;
			
			public const int clear_text = 2131230920;
			
			public const int Clip = 2131230728;
			
			public const int clip_horizontal = 2131230921;
			
			public const int clip_vertical = 2131230922;
			
			public const int clockwise = 2131230923;
			
			public const int closest = 2131230925;
			
			public const int closeText = 2131230924;
			
			public const int Cluster = 2131230729;
			
			public const int collapseActionView = 2131230926;
			
			public const int confirm_button = 2131230927;
			
			public const int constraint = 2131230928;
			
			public const int container = 2131230929;
			
			public const int container_school = 2131230930;
			
			public const int content = 2131230931;
			
			public const int contentPanel = 2131230932;
			
			public const int ContentView = 2131230730;
			
			public const int content_frame = 2131230933;
			
			public const int continuousVelocity = 2131230934;
			
			public const int coordinator = 2131230935;
			
			public const int cordinatorLayout = 2131230936;
			
			public const int cos = 2131230937;
			
			public const int CTRL = 2131230727;
			
			public const int currentState = 2131230938;
			
			public const int custom = 2131230939;
			
			public const int customPanel = 2131230940;
			
			public const int cut = 2131230941;
			
			public const int data_form_autocomplete_editor = 2131230942;
			
			public const int data_form_checkbox_editor = 2131230943;
			
			public const int data_form_date_editor = 2131230944;
			
			public const int data_form_decimal_editor = 2131230945;
			
			public const int data_form_editor_container = 2131230946;
			
			public const int data_form_editor_group_container = 2131230947;
			
			public const int data_form_editor_image = 2131230948;
			
			public const int data_form_expandable_group_expand_button = 2131230949;
			
			public const int data_form_group_header = 2131230950;
			
			public const int data_form_group_header_container = 2131230951;
			
			public const int data_form_header_container = 2131230952;
			
			public const int data_form_integer_editor = 2131230953;
			
			public const int data_form_list_editor = 2131230954;
			
			public const int data_form_number_picker_editor = 2131230955;
			
			public const int data_form_radio_group = 2131230957;
			
			public const int data_form_rad_autocomplete_editor = 2131230956;
			
			public const int data_form_root_layout = 2131230958;
			
			public const int data_form_seekbar_editor = 2131230959;
			
			public const int data_form_spinner_editor = 2131230960;
			
			public const int data_form_switch_editor = 2131230961;
			
			public const int data_form_text_editor = 2131230962;
			
			public const int data_form_text_viewer = 2131230963;
			
			public const int data_form_text_viewer_header = 2131230964;
			
			public const int data_form_time_editor = 2131230965;
			
			public const int data_form_toggle_editor = 2131230966;
			
			public const int data_form_validation_container = 2131230967;
			
			public const int data_form_validation_icon = 2131230968;
			
			public const int data_form_validation_message_view = 2131230969;
			
			public const int date = 2131230970;
			
			public const int Date = 2131230731;
			
			public const int dateArea = 2131230971;
			
			public const int datesContainer = 2131230973;
			
			public const int date_picker_actions = 2131230972;
			
			public const int Day = 2131230732;
			
			public const int DayOfWeek = 2131230733;
			
			public const int DayOfYear = 2131230734;
			
			public const int decelerate = 2131230974;
			
			public const int decelerateAndComplete = 2131230975;
			
			public const int decor_content_parent = 2131230976;
			
			public const int default_activity_button = 2131230977;
			
			public const int deleteInfo = 2131230978;
			
			public const int deltaRelative = 2131230979;
			
			public const int demographicsTab = 2131230980;
			
			public const int dependency_ordering = 2131230981;
			
			public const int design_bottom_sheet = 2131230982;
			
			public const int design_menu_item_action_area = 2131230983;
			
			public const int design_menu_item_action_area_stub = 2131230984;
			
			public const int design_menu_item_text = 2131230985;
			
			public const int design_navigation_view = 2131230986;
			
			public const int deviderLine = 2131230987;
			
			public const int dialogTitle = 2131230988;
			
			public const int dialog_button = 2131230989;
			
			public const int dimensions = 2131230990;
			
			public const int direct = 2131230991;
			
			public const int disableHome = 2131230992;
			
			public const int disableIntraAutoTransition = 2131230993;
			
			public const int disablePostScroll = 2131230994;
			
			public const int disableScroll = 2131230995;
			
			public const int dismissView = 2131230996;
			
			public const int districtModeLayout = 2131230997;
			
			public const int divider = 2131230998;
			
			public const int Divider = 2131230735;
			
			public const int dividerLine = 2131230999;
			
			public const int dividerLine1 = 2131231000;
			
			public const int dividerLine2 = 2131231001;
			
			public const int dividerLine3 = 2131231002;
			
			public const int dragAnticlockwise = 2131231003;
			
			public const int dragClockwise = 2131231004;
			
			public const int dragDown = 2131231005;
			
			public const int dragEnd = 2131231006;
			
			public const int dragLeft = 2131231007;
			
			public const int dragRight = 2131231008;
			
			public const int dragStart = 2131231009;
			
			public const int dragUp = 2131231010;
			
			public const int dropdown_menu = 2131231011;
			
			public const int easeIn = 2131231012;
			
			public const int easeInOut = 2131231013;
			
			public const int easeOut = 2131231014;
			
			public const int east = 2131231015;
			
			public const int editTxt_emailmsg = 2131231016;
			
			public const int editTxt_msg = 2131231017;
			
			public const int editTxt_name = 2131231018;
			
			public const int editTxt_subject = 2131231019;
			
			public const int editTxt_textvoice = 2131231020;
			
			public const int edit_query = 2131231021;
			
			public const int edtCode = 2131231022;
			
			public const int edtValue = 2131231023;
			
			public const int emptyContent = 2131231024;
			
			public const int end = 2131231025;
			
			public const int end_padder = 2131231026;
			
			public const int end_time_textview = 2131231027;
			
			public const int enterAlways = 2131231028;
			
			public const int enterAlwaysCollapsed = 2131231029;
			
			public const int et_comments = 2131231033;
			
			public const int et_Email = 2131231030;
			
			public const int et_Psd = 2131231031;
			
			public const int et_Search = 2131231032;
			
			public const int event_details = 2131231034;
			
			public const int event_title = 2131231035;
			
			public const int exitUntilCollapsed = 2131231036;
			
			public const int expandableListView1 = 2131231038;
			
			public const int expandableListView_tally = 2131231039;
			
			public const int expanded_menu = 2131231040;
			
			public const int expand_activities_button = 2131231037;
			
			public const int fade = 2131231041;
			
			public const int favAreaEditBox = 2131231042;
			
			public const int fieldName = 2131231043;
			
			public const int fileList = 2131231044;
			
			public const int filename = 2131231045;
			
			public const int fill = 2131231046;
			
			public const int filled = 2131231049;
			
			public const int fill_horizontal = 2131231047;
			
			public const int fill_vertical = 2131231048;
			
			public const int filter_chip = 2131231050;
			
			public const int fingerprint_container = 2131231051;
			
			public const int fingerprint_description = 2131231052;
			
			public const int fingerprint_title = 2131231053;
			
			public const int fitToContents = 2131231054;
			
			public const int @fixed = 2131231055;
			
			public const int flip = 2131231059;
			
			public const int fl_incidents = 2131231056;
			
			public const int fl_picturebox = 2131231057;
			
			public const int fl_studentTally = 2131231058;
			
			public const int forever = 2131231060;
			
			public const int fragmentContainerView = 2131231061;
			
			public const int fragmentMainLayout = 2131231062;
			
			public const int fragment_container_view_tag = 2131231063;
			
			public const int from_time = 2131231064;
			
			public const int frost = 2131231065;
			
			public const int FUNCTION = 2131230736;
			
			public const int gd_pictures = 2131231066;
			
			public const int ghost_view = 2131231067;
			
			public const int ghost_view_holder = 2131231068;
			
			public const int glide_custom_view_target_tag = 2131231069;
			
			public const int gone = 2131231070;
			
			public const int gradeLevel = 2131231071;
			
			public const int graph = 2131231072;
			
			public const int graph_wrap = 2131231073;
			
			public const int groupHeaderCollapseImage = 2131231074;
			
			public const int groupHeaderText = 2131231075;
			
			public const int grouping = 2131231077;
			
			public const int groups = 2131231078;
			
			public const int group_divider = 2131231076;
			
			public const int guidelineFirst = 2131231079;
			
			public const int guidelineLeft = 2131231080;
			
			public const int guidelineRight = 2131231081;
			
			public const int headerArea = 2131231082;
			
			public const int Hidden = 2131230737;
			
			public const int hideable = 2131231083;
			
			public const int highText = 2131231084;
			
			public const int home = 2131231085;
			
			public const int homeAsUp = 2131231086;
			
			public const int honorRequest = 2131231087;
			
			public const int horizontal = 2131231088;
			
			public const int horizontal_only = 2131231089;
			
			public const int Hour = 2131230738;
			
			public const int icon = 2131231090;
			
			public const int icon_group = 2131231091;
			
			public const int ifRoom = 2131231092;
			
			public const int ignore = 2131231093;
			
			public const int ignoreRequest = 2131231094;
			
			public const int image = 2131231095;
			
			public const int imageView = 2131231096;
			
			public const int imageView1 = 2131231097;
			
			public const int imageViewLoader = 2131231098;
			
			public const int img1 = 2131231099;
			
			public const int img2 = 2131231100;
			
			public const int imgArrow1 = 2131231101;
			
			public const int imgAttach = 2131231102;
			
			public const int imgBegins = 2131231103;
			
			public const int imgCheckBox = 2131231104;
			
			public const int imgCheckbox = 2131231105;
			
			public const int imgClock = 2131231106;
			
			public const int imgClockComment = 2131231107;
			
			public const int imgClockGrade1 = 2131231108;
			
			public const int imgClockGrade2 = 2131231109;
			
			public const int imgClockGradeLevel = 2131231110;
			
			public const int imgClockInactive = 2131231111;
			
			public const int imgClockNameFormat = 2131231112;
			
			public const int imgContains = 2131231113;
			
			public const int imgDelete = 2131231114;
			
			public const int imgDown = 2131231115;
			
			public const int imgProfile = 2131231116;
			
			public const int imgRemove = 2131231117;
			
			public const int img_about = 2131231125;
			
			public const int img_addBlueBg = 2131231126;
			
			public const int img_addPicture = 2131231127;
			
			public const int img_APLogo = 2131231118;
			
			public const int img_arrow = 2131231128;
			
			public const int img_back = 2131231129;
			
			public const int img_back_arrow = 2131231130;
			
			public const int img_checkbox_unchecked = 2131231131;
			
			public const int img_clock = 2131231132;
			
			public const int img_close = 2131231133;
			
			public const int img_Cloud = 2131231119;
			
			public const int img_Delete = 2131231120;
			
			public const int img_demoSettings = 2131231134;
			
			public const int img_edit = 2131231135;
			
			public const int img_email = 2131231136;
			
			public const int img_emailtick = 2131231137;
			
			public const int img_exclamation = 2131231138;
			
			public const int img_exclamation2 = 2131231139;
			
			public const int img_fingerprint_icon = 2131231140;
			
			public const int img_go = 2131231141;
			
			public const int img_go1 = 2131231142;
			
			public const int img_go2 = 2131231143;
			
			public const int img_go3 = 2131231144;
			
			public const int img_go_all_both = 2131231145;
			
			public const int img_go_all_staff = 2131231146;
			
			public const int img_go_all_student = 2131231147;
			
			public const int img_go_grades = 2131231148;
			
			public const int img_go_individual_staff = 2131231149;
			
			public const int img_go_individual_student = 2131231150;
			
			public const int img_grade = 2131231151;
			
			public const int img_GradesSettings = 2131231121;
			
			public const int img_icon = 2131231152;
			
			public const int img_LargePhoto = 2131231122;
			
			public const int img_logout = 2131231153;
			
			public const int img_msg = 2131231154;
			
			public const int img_msgtick = 2131231155;
			
			public const int img_openclose = 2131231156;
			
			public const int img_permissionIcon = 2131231157;
			
			public const int img_pic = 2131231158;
			
			public const int img_policy = 2131231159;
			
			public const int img_dralevikLogo = 2131231160;
			
			public const int img_Reload = 2131231123;
			
			public const int img_reload_icon = 2131231161;
			
			public const int img_removePicture = 2131231162;
			
			public const int img_retry = 2131231163;
			
			public const int img_selection_process = 2131231164;
			
			public const int img_selectvoice = 2131231165;
			
			public const int img_sendnotifysuccess = 2131231166;
			
			public const int img_sendnotifywarning = 2131231167;
			
			public const int img_Settings = 2131231124;
			
			public const int img_settings = 2131231168;
			
			public const int img_studentpic = 2131231169;
			
			public const int img_voice = 2131231170;
			
			public const int img_voicetick = 2131231171;
			
			public const int immediateStop = 2131231172;
			
			public const int inactive = 2131231173;
			
			public const int incidentsList = 2131231174;
			
			public const int included = 2131231175;
			
			public const int indidentTab = 2131231176;
			
			public const int info = 2131231177;
			
			public const int infractionName = 2131231178;
			
			public const int Inline = 2131230739;
			
			public const int inline_event_end = 2131231179;
			
			public const int inline_event_start = 2131231180;
			
			public const int inline_event_title = 2131231181;
			
			public const int invisible = 2131231182;
			
			public const int italic = 2131231183;
			
			public const int item_date = 2131231184;
			
			public const int item_desc = 2131231185;
			
			public const int item_title = 2131231186;
			
			public const int item_touch_helper_previous_elevation = 2131231187;
			
			public const int jumpToEnd = 2131231188;
			
			public const int jumpToStart = 2131231189;
			
			public const int key = 2131231190;
			
			public const int labeled = 2131231191;
			
			public const int lable_inactive = 2131231192;
			
			public const int largeLabel = 2131231193;
			
			public const int layout = 2131231194;
			
			public const int lblListHeader = 2131231195;
			
			public const int lblListHeaderMain = 2131231196;
			
			public const int lbl_incident = 2131231197;
			
			public const int left = 2131231198;
			
			public const int Left = 2131230740;
			
			public const int left_to_right = 2131231199;
			
			public const int legacy = 2131231200;
			
			public const int legendItemIconView = 2131231201;
			
			public const int legendItemTitleView = 2131231202;
			
			public const int legendRecyclerView = 2131231203;
			
			public const int line = 2131231204;
			
			public const int line1 = 2131231205;
			
			public const int line2 = 2131231206;
			
			public const int line3 = 2131231207;
			
			public const int linear = 2131231208;
			
			public const int linearLayout1 = 2131231209;
			
			public const int linearLayout2 = 2131231210;
			
			public const int linearLayout3 = 2131231211;
			
			public const int listMode = 2131231212;
			
			public const int listView = 2131231213;
			
			public const int list_item = 2131231214;
			
			public const int llAbsences = 2131231215;
			
			public const int llActionDate = 2131231216;
			
			public const int llAllList = 2131231217;
			
			public const int llAppLogin = 2131231218;
			
			public const int llAttach = 2131231219;
			
			public const int llAttendance = 2131231220;
			
			public const int llBack = 2131231221;
			
			public const int llBegins = 2131231222;
			
			public const int llComment = 2131231223;
			
			public const int llContains = 2131231224;
			
			public const int llCourse = 2131231225;
			
			public const int llDate = 2131231226;
			
			public const int llDatePicker = 2131231227;
			
			public const int llDateRange = 2131231228;
			
			public const int llDismissal = 2131231229;
			
			public const int llFromDatePicker = 2131231230;
			
			public const int llGPA = 2131231231;
			
			public const int llGroups = 2131231232;
			
			public const int llIncident = 2131231233;
			
			public const int llincidentGraph = 2131231379;
			
			public const int llMain = 2131231234;
			
			public const int llNoData = 2131231235;
			
			public const int llNoDataAttendance = 2131231236;
			
			public const int llNoDataComments = 2131231237;
			
			public const int llNoRights = 2131231238;
			
			public const int llOther = 2131231239;
			
			public const int llout1 = 2131231380;
			
			public const int llout_demo = 2131231381;
			
			public const int llPeriodNumber = 2131231240;
			
			public const int llProgress = 2131231241;
			
			public const int llProgressBar = 2131231242;
			
			public const int llProgressBlack = 2131231243;
			
			public const int llremember = 2131231382;
			
			public const int llRetry = 2131231244;
			
			public const int llSummery = 2131231245;
			
			public const int llTallyMain = 2131231246;
			
			public const int llTardy = 2131231247;
			
			public const int llToDate = 2131231248;
			
			public const int llViewEntryAndWithdrawals = 2131231249;
			
			public const int ll_addPicture = 2131231264;
			
			public const int ll_addPictureMain = 2131231265;
			
			public const int ll_add_action = 2131231266;
			
			public const int ll_add_infraction = 2131231267;
			
			public const int ll_add_place = 2131231268;
			
			public const int ll_add_teacher = 2131231269;
			
			public const int ll_all_both = 2131231270;
			
			public const int ll_all_groups = 2131231271;
			
			public const int ll_all_staff = 2131231272;
			
			public const int ll_all_student = 2131231273;
			
			public const int ll_area1 = 2131231274;
			
			public const int ll_area2 = 2131231275;
			
			public const int ll_attcodearea = 2131231276;
			
			public const int ll_attendance = 2131231277;
			
			public const int ll_calldialer = 2131231278;
			
			public const int ll_card1 = 2131231279;
			
			public const int ll_card2 = 2131231280;
			
			public const int ll_card3 = 2131231281;
			
			public const int ll_card4 = 2131231282;
			
			public const int ll_child = 2131231283;
			
			public const int ll_ContactFullLayout = 2131231250;
			
			public const int ll_Contacts = 2131231251;
			
			public const int ll_contentArea = 2131231284;
			
			public const int ll_contentLayout = 2131231285;
			
			public const int ll_copyright = 2131231286;
			
			public const int ll_countArea = 2131231287;
			
			public const int ll_dataArea = 2131231288;
			
			public const int ll_dateSelected = 2131231289;
			
			public const int ll_dateSelectorArea = 2131231290;
			
			public const int ll_DetailsArea = 2131231252;
			
			public const int ll_detailsarea = 2131231291;
			
			public const int ll_discipline = 2131231292;
			
			public const int ll_email = 2131231293;
			
			public const int ll_emailbox = 2131231294;
			
			public const int ll_emergencyData = 2131231295;
			
			public const int ll_EnableFingerPrint = 2131231253;
			
			public const int ll_EntryPart = 2131231254;
			
			public const int ll_errorContent = 2131231296;
			
			public const int ll_errorLayout = 2131231297;
			
			public const int ll_exclamation = 2131231298;
			
			public const int ll_extraarea = 2131231299;
			
			public const int ll_fieldList = 2131231300;
			
			public const int ll_finger = 2131231301;
			
			public const int ll_gradeitem_area = 2131231302;
			
			public const int ll_gradeitem_area2 = 2131231303;
			
			public const int ll_grades = 2131231304;
			
			public const int ll_grades_groups = 2131231305;
			
			public const int ll_groupBy = 2131231306;
			
			public const int ll_headerView = 2131231307;
			
			public const int ll_IdArea = 2131231255;
			
			public const int ll_image = 2131231308;
			
			public const int ll_inactive = 2131231309;
			
			public const int ll_IncidentArea = 2131231256;
			
			public const int ll_incidentbtn = 2131231310;
			
			public const int ll_incidents = 2131231311;
			
			public const int ll_IncidentsCards = 2131231257;
			
			public const int ll_individual_groups = 2131231312;
			
			public const int ll_individual_staff = 2131231313;
			
			public const int ll_individual_student = 2131231314;
			
			public const int ll_item = 2131231315;
			
			public const int ll_itemdetails = 2131231316;
			
			public const int ll_layout = 2131231317;
			
			public const int ll_login = 2131231318;
			
			public const int ll_loginwithLoader = 2131231319;
			
			public const int ll_logoutbg = 2131231320;
			
			public const int ll_main = 2131231321;
			
			public const int ll_mainArea = 2131231322;
			
			public const int ll_mainstart = 2131231324;
			
			public const int ll_mainView = 2131231323;
			
			public const int ll_messages = 2131231325;
			
			public const int ll_ModifiedArea = 2131231258;
			
			public const int ll_msg = 2131231326;
			
			public const int ll_msgbox = 2131231327;
			
			public const int ll_nameformat = 2131231328;
			
			public const int ll_nocardData = 2131231336;
			
			public const int ll_noData = 2131231329;
			
			public const int ll_nodata = 2131231337;
			
			public const int ll_noDataArea = 2131231330;
			
			public const int ll_noincidents = 2131231338;
			
			public const int ll_noStudents = 2131231331;
			
			public const int ll_no_actions = 2131231332;
			
			public const int ll_no_comments = 2131231333;
			
			public const int ll_no_places = 2131231334;
			
			public const int ll_no_teachers = 2131231335;
			
			public const int ll_out = 2131231339;
			
			public const int ll_outstandingarea = 2131231340;
			
			public const int ll_permissions = 2131231341;
			
			public const int ll_picturebox = 2131231342;
			
			public const int ll_popupOptions = 2131231343;
			
			public const int ll_progressBar = 2131231344;
			
			public const int ll_progressbar = 2131231345;
			
			public const int ll_progressbarLayout = 2131231346;
			
			public const int ll_radioOverlay = 2131231347;
			
			public const int ll_rc_collapse = 2131231348;
			
			public const int ll_recording = 2131231349;
			
			public const int ll_recpients = 2131231350;
			
			public const int ll_relation = 2131231351;
			
			public const int ll_relationData = 2131231352;
			
			public const int ll_removeArea = 2131231353;
			
			public const int ll_result = 2131231354;
			
			public const int ll_SchoolNameHeading = 2131231259;
			
			public const int ll_selectedrecording = 2131231355;
			
			public const int ll_selectionItems = 2131231356;
			
			public const int ll_SelectSchool = 2131231260;
			
			public const int ll_sendpopup1 = 2131231357;
			
			public const int ll_sendpopup2 = 2131231358;
			
			public const int ll_sendpopup3 = 2131231359;
			
			public const int ll_sendpopup4 = 2131231360;
			
			public const int ll_sendpopup5 = 2131231361;
			
			public const int ll_sendto = 2131231362;
			
			public const int ll_sendtoStudentss = 2131231363;
			
			public const int ll_showgradelevels = 2131231364;
			
			public const int ll_studentimgarea = 2131231367;
			
			public const int ll_studentList = 2131231365;
			
			public const int ll_Students = 2131231262;
			
			public const int ll_StudentStaffArea = 2131231261;
			
			public const int ll_studentTally = 2131231366;
			
			public const int ll_summaryblock = 2131231368;
			
			public const int ll_taptoretry = 2131231369;
			
			public const int ll_textvoice = 2131231370;
			
			public const int ll_textvoicebox = 2131231371;
			
			public const int ll_textvoicehead = 2131231372;
			
			public const int ll_thenBy = 2131231373;
			
			public const int ll_UsedArea = 2131231263;
			
			public const int ll_voice = 2131231374;
			
			public const int ll_voicemessage_recording = 2131231376;
			
			public const int ll_voicemessage_TTV = 2131231375;
			
			public const int ll_voicenotes = 2131231377;
			
			public const int ll_warning_note = 2131231378;
			
			public const int lowText = 2131231383;
			
			public const int lview1 = 2131231384;
			
			public const int lview2 = 2131231385;
			
			public const int main = 2131231386;
			
			public const int MainLayout = 2131230742;
			
			public const int masked = 2131231387;
			
			public const int match_constraint = 2131231388;
			
			public const int match_parent = 2131231389;
			
			public const int media_actions = 2131231390;
			
			public const int media_controller_compat_view_tag = 2131231391;
			
			public const int menu_bottom = 2131231392;
			
			public const int menu_dashboard = 2131231393;
			
			public const int menu_more = 2131231394;
			
			public const int menu_notify = 2131231395;
			
			public const int menu_search = 2131231396;
			
			public const int message = 2131231397;
			
			public const int message_count = 2131231398;
			
			public const int META = 2131230741;
			
			public const int middle = 2131231399;
			
			public const int Millisecond = 2131230743;
			
			public const int mini = 2131231400;
			
			public const int Minute = 2131230744;
			
			public const int Month = 2131230745;
			
			public const int month_grid = 2131231401;
			
			public const int month_navigation_bar = 2131231402;
			
			public const int month_navigation_fragment_toggle = 2131231403;
			
			public const int month_navigation_next = 2131231404;
			
			public const int month_navigation_previous = 2131231405;
			
			public const int month_title = 2131231406;
			
			public const int motion_base = 2131231407;
			
			public const int mpTab = 2131231408;
			
			public const int mtrl_calendar_days_of_week = 2131231410;
			
			public const int mtrl_calendar_day_selector_frame = 2131231409;
			
			public const int mtrl_calendar_frame = 2131231411;
			
			public const int mtrl_calendar_main_pane = 2131231412;
			
			public const int mtrl_calendar_months = 2131231413;
			
			public const int mtrl_calendar_selection_frame = 2131231414;
			
			public const int mtrl_calendar_text_input_frame = 2131231415;
			
			public const int mtrl_calendar_year_selector_frame = 2131231416;
			
			public const int mtrl_card_checked_layer_id = 2131231417;
			
			public const int mtrl_child_content_container = 2131231418;
			
			public const int mtrl_internal_children_alpha_tag = 2131231419;
			
			public const int mtrl_picker_fullscreen = 2131231420;
			
			public const int mtrl_picker_header = 2131231421;
			
			public const int mtrl_picker_header_selection_text = 2131231422;
			
			public const int mtrl_picker_header_title_and_selection = 2131231423;
			
			public const int mtrl_picker_header_toggle = 2131231424;
			
			public const int mtrl_picker_text_input_date = 2131231425;
			
			public const int mtrl_picker_text_input_range_end = 2131231426;
			
			public const int mtrl_picker_text_input_range_start = 2131231427;
			
			public const int mtrl_picker_title_text = 2131231428;
			
			public const int multiday_textview = 2131231429;
			
			public const int Multiline = 2131230746;
			
			public const int Multiple = 2131230747;
			
			public const int multiply = 2131231430;
			
			public const int MvvmCrossTagId = 2131230748;
			
			public const int MvxBindingTagUnique = 2131230749;
			
			public const int name = 2131231431;
			
			public const int navigationItemText = 2131231434;
			
			public const int navigation_header_container = 2131231435;
			
			public const int navItemsLayout = 2131231432;
			
			public const int nav_tab = 2131231433;
			
			public const int never = 2131231436;
			
			public const int neverCompleteToEnd = 2131231437;
			
			public const int neverCompleteToStart = 2131231438;
			
			public const int noData = 2131231439;
			
			public const int None = 2131230751;
			
			public const int none = 2131231444;
			
			public const int noRightsAttendance = 2131231440;
			
			public const int noRightsDiscipline = 2131231441;
			
			public const int normal = 2131231445;
			
			public const int north = 2131231446;
			
			public const int noScroll = 2131231442;
			
			public const int noState = 2131231443;
			
			public const int notification_background = 2131231447;
			
			public const int notification_main_column = 2131231448;
			
			public const int notification_main_column_container = 2131231449;
			
			public const int notifySettingTab = 2131231450;
			
			public const int notifyTab = 2131231451;
			
			public const int NO_DEBUG = 2131230750;
			
			public const int number_picker_minus = 2131231452;
			
			public const int number_picker_plus = 2131231453;
			
			public const int number_picker_root = 2131231454;
			
			public const int number_picker_view = 2131231455;
			
			public const int off = 2131231456;
			
			public const int on = 2131231457;
			
			public const int OnTicks = 2131230752;
			
			public const int OnTicksPadded = 2131230753;
			
			public const int openText = 2131231458;
			
			public const int otherView = 2131231459;
			
			public const int outline = 2131231460;
			
			public const int overshoot = 2131231461;
			
			public const int packed = 2131231462;
			
			public const int pager = 2131231464;
			
			public const int page_count = 2131231463;
			
			public const int parallax = 2131231465;
			
			public const int parent = 2131231466;
			
			public const int parentPanel = 2131231467;
			
			public const int parentRelative = 2131231468;
			
			public const int parent_layout = 2131231469;
			
			public const int parent_matrix = 2131231470;
			
			public const int password_toggle = 2131231471;
			
			public const int path = 2131231472;
			
			public const int pathRelative = 2131231473;
			
			public const int peekHeight = 2131231474;
			
			public const int penaltyText = 2131231475;
			
			public const int percent = 2131231476;
			
			public const int pin = 2131231477;
			
			public const int popup_event_time = 2131231478;
			
			public const int popup_event_title = 2131231479;
			
			public const int position = 2131231480;
			
			public const int postLayout = 2131231481;
			
			public const int professor = 2131231487;
			
			public const int profileImg = 2131231488;
			
			public const int profileName = 2131231489;
			
			public const int progressBar = 2131231490;
			
			public const int progressbar = 2131231498;
			
			public const int Progressbar = 2131230754;
			
			public const int progressbar_reload = 2131231499;
			
			public const int progressBar_SchoolSelection = 2131231491;
			
			public const int progressText = 2131231492;
			
			public const int progress_bar = 2131231493;
			
			public const int progress_bar2 = 2131231494;
			
			public const int progress_circular = 2131231495;
			
			public const int progress_horizontal = 2131231496;
			
			public const int progress_popup = 2131231497;
			
			public const int pr_absences = 2131231482;
			
			public const int pr_attendance = 2131231483;
			
			public const int pr_dismissals = 2131231484;
			
			public const int pr_other = 2131231485;
			
			public const int pr_tardy = 2131231486;
			
			public const int Quarter = 2131230755;
			
			public const int radial = 2131231500;
			
			public const int radio = 2131231501;
			
			public const int radioButton = 2131231502;
			
			public const int radioButton1 = 2131231503;
			
			public const int radioButton2 = 2131231504;
			
			public const int radioCheck = 2131231505;
			
			public const int radiogroupSearch = 2131231506;
			
			public const int Range = 2131230756;
			
			public const int ratio = 2131231507;
			
			public const int rbField = 2131231508;
			
			public const int rb_allcontacts = 2131231511;
			
			public const int rb_both = 2131231512;
			
			public const int rb_byrelationship = 2131231513;
			
			public const int rb_field = 2131231514;
			
			public const int rb_householdcontacts = 2131231515;
			
			public const int rb_Non_householdcontacts = 2131231509;
			
			public const int rb_primarycontactsonly = 2131231516;
			
			public const int rb_SchoolSelection = 2131231510;
			
			public const int rc_Actions = 2131231517;
			
			public const int rc_Attendance = 2131231518;
			
			public const int rc_Attendance_Nested = 2131231519;
			
			public const int rc_Contact = 2131231520;
			
			public const int rc_DailyAttendance = 2131231521;
			
			public const int rc_DemographicsSettings = 2131231522;
			
			public const int rc_Demographics_Contact = 2131231523;
			
			public const int rc_Demographics_Nested = 2131231524;
			
			public const int rc_Demographics_Student = 2131231525;
			
			public const int rc_gradeandcomment_list = 2131231534;
			
			public const int rc_Grades = 2131231526;
			
			public const int rc_gradeslist = 2131231535;
			
			public const int rc_IncidentsList = 2131231527;
			
			public const int rc_Infractions = 2131231528;
			
			public const int rc_NestedCourseGrades = 2131231529;
			
			public const int rc_NotifySettings = 2131231530;
			
			public const int rc_parent = 2131231536;
			
			public const int rc_PenaltyList = 2131231531;
			
			public const int rc_Places = 2131231532;
			
			public const int rc_rotation = 2131231537;
			
			public const int rc_schedule = 2131231538;
			
			public const int rc_tablist = 2131231539;
			
			public const int rc_Teachers = 2131231533;
			
			public const int rectangles = 2131231540;
			
			public const int recyclerview = 2131231544;
			
			public const int recyclerView = 2131231541;
			
			public const int recyclerviewAttendance = 2131231545;
			
			public const int recyclerviewComment = 2131231546;
			
			public const int recyclerviewCourse = 2131231547;
			
			public const int recyclerViewIncident = 2131231542;
			
			public const int recyclerViewSubmittal = 2131231543;
			
			public const int recylerview = 2131231548;
			
			public const int rel = 2131231549;
			
			public const int relAboutUs = 2131231550;
			
			public const int relActions = 2131231551;
			
			public const int relAppSetting = 2131231552;
			
			public const int relativeLayout1 = 2131231574;
			
			public const int relBack = 2131231553;
			
			public const int relbottomView = 2131231575;
			
			public const int relChild = 2131231554;
			
			public const int relData = 2131231555;
			
			public const int relFilter = 2131231556;
			
			public const int relFilterSpinner = 2131231557;
			
			public const int relFilterValue = 2131231558;
			
			public const int relFirstCode = 2131231559;
			
			public const int relFooter = 2131231560;
			
			public const int relHeader = 2131231561;
			
			public const int relIncidentCount = 2131231562;
			
			public const int relIncidentDetails = 2131231563;
			
			public const int relListHeader = 2131231564;
			
			public const int relmain = 2131231576;
			
			public const int relMain = 2131231565;
			
			public const int relParent = 2131231566;
			
			public const int relPrivacyPolicy = 2131231567;
			
			public const int relSearch = 2131231568;
			
			public const int relSecondCode = 2131231569;
			
			public const int relSelectedAll = 2131231570;
			
			public const int relStudentPic = 2131231571;
			
			public const int relSubHeader = 2131231572;
			
			public const int rel_discipline = 2131231573;
			
			public const int renderSurface = 2131231577;
			
			public const int resend = 2131231578;
			
			public const int restart = 2131231579;
			
			public const int retry = 2131231580;
			
			public const int reverse = 2131231581;
			
			public const int reverseSawtooth = 2131231582;
			
			public const int right = 2131231583;
			
			public const int Right = 2131230757;
			
			public const int right_icon = 2131231584;
			
			public const int right_side = 2131231585;
			
			public const int right_to_left = 2131231586;
			
			public const int rl2 = 2131231587;
			
			public const int rlout = 2131231623;
			
			public const int rl_content = 2131231589;
			
			public const int rl_del_prog = 2131231590;
			
			public const int rl_divider = 2131231591;
			
			public const int rl_email = 2131231592;
			
			public const int rl_fielditem = 2131231593;
			
			public const int rl_gradeitem = 2131231594;
			
			public const int rl_header = 2131231595;
			
			public const int rl_image = 2131231596;
			
			public const int rl_layout = 2131231597;
			
			public const int rl_ll_selectedrecordingID = 2131231598;
			
			public const int rl_loader = 2131231599;
			
			public const int rl_logoutarea = 2131231600;
			
			public const int rl_msg = 2131231601;
			
			public const int rl_option1 = 2131231602;
			
			public const int rl_option2 = 2131231603;
			
			public const int rl_out1 = 2131231604;
			
			public const int rl_popUp = 2131231605;
			
			public const int rl_prog = 2131231606;
			
			public const int rl_psd1 = 2131231607;
			
			public const int rl_psd2 = 2131231608;
			
			public const int rl_rad_calendar = 2131231609;
			
			public const int rl_rad_calendarl1 = 2131231610;
			
			public const int rl_rad_calendarnext = 2131231611;
			
			public const int rl_rad_calendarpick = 2131231612;
			
			public const int rl_rad_calendarprev = 2131231613;
			
			public const int rl_rad_calendartoday = 2131231614;
			
			public const int rl_ScholSelection = 2131231588;
			
			public const int rl_selectvoice = 2131231615;
			
			public const int rl_sendpopup_content = 2131231616;
			
			public const int rl_sendpopup_header = 2131231617;
			
			public const int rl_shimmer_area = 2131231618;
			
			public const int rl_studentdetails = 2131231619;
			
			public const int rl_studentitem = 2131231620;
			
			public const int rl_todysincidents = 2131231621;
			
			public const int rl_voice = 2131231622;
			
			public const int room_no = 2131231624;
			
			public const int Rotate = 2131230758;
			
			public const int rotation = 2131231626;
			
			public const int rot_tv = 2131231625;
			
			public const int rounded = 2131231627;
			
			public const int rv_fieldslist = 2131231628;
			
			public const int rv_fieldslist_adjust = 2131231629;
			
			public const int rv_fieldslist_credit = 2131231630;
			
			public const int rv_fieldslist_simple = 2131231631;
			
			public const int rv_gradeslist = 2131231632;
			
			public const int rv_recording = 2131231633;
			
			public const int rv_stafflist = 2131231634;
			
			public const int save_non_transition_alpha = 2131231635;
			
			public const int save_overlay_view = 2131231636;
			
			public const int sawtooth = 2131231637;
			
			public const int scale = 2131231638;
			
			public const int schoolListing = 2131231639;
			
			public const int schoolSelection = 2131231640;
			
			public const int screen = 2131231641;
			
			public const int scroll = 2131231642;
			
			public const int scrollable = 2131231650;
			
			public const int scrollIndicatorDown = 2131231643;
			
			public const int scrollIndicatorUp = 2131231644;
			
			public const int scrollView = 2131231645;
			
			public const int scrollView1 = 2131231646;
			
			public const int scrollview1 = 2131231651;
			
			public const int scrollView2 = 2131231647;
			
			public const int scrollView3 = 2131231648;
			
			public const int scrollView4 = 2131231649;
			
			public const int Searchbtn = 2131230764;
			
			public const int searchOn = 2131231652;
			
			public const int search_badge = 2131231653;
			
			public const int search_bar = 2131231654;
			
			public const int search_button = 2131231655;
			
			public const int search_close_btn = 2131231656;
			
			public const int search_edit_frame = 2131231657;
			
			public const int search_go_btn = 2131231658;
			
			public const int search_mag_icon = 2131231659;
			
			public const int search_plate = 2131231660;
			
			public const int search_src_text = 2131231661;
			
			public const int search_voice_btn = 2131231662;
			
			public const int Second = 2131230765;
			
			public const int segmented = 2131231663;
			
			public const int selected = 2131231665;
			
			public const int selectedItem = 2131231666;
			
			public const int selectionButton = 2131231667;
			
			public const int select_dialog_listview = 2131231664;
			
			public const int sendpopup_img_close = 2131231668;
			
			public const int sharedValueSet = 2131231669;
			
			public const int sharedValueUnset = 2131231670;
			
			public const int SHIFT = 2131230759;
			
			public const int shimmerLayout = 2131231671;
			
			public const int shimmer_container = 2131231672;
			
			public const int shimmer_parent_container = 2131231673;
			
			public const int shimmer_view_container = 2131231674;
			
			public const int shimmer_view_container1 = 2131231675;
			
			public const int shimmer_view_container2 = 2131231676;
			
			public const int shimmer_view_container3 = 2131231677;
			
			public const int shortcut = 2131231678;
			
			public const int showCustom = 2131231679;
			
			public const int showHome = 2131231680;
			
			public const int showTitle = 2131231681;
			
			public const int SHOW_ALL = 2131230760;
			
			public const int SHOW_PATH = 2131230761;
			
			public const int SHOW_PROGRESS = 2131230762;
			
			public const int sin = 2131231682;
			
			public const int Single = 2131230766;
			
			public const int skipCollapsed = 2131231683;
			
			public const int skipped = 2131231684;
			
			public const int slide = 2131231685;
			
			public const int sliding_tabs = 2131231686;
			
			public const int sliding_tabs_NotifySettings = 2131231687;
			
			public const int slno = 2131231688;
			
			public const int smallLabel = 2131231692;
			
			public const int sm_view1 = 2131231689;
			
			public const int sm_view2 = 2131231690;
			
			public const int sm_view3 = 2131231691;
			
			public const int snackbar_action = 2131231693;
			
			public const int snackbar_text = 2131231694;
			
			public const int snap = 2131231695;
			
			public const int snapMargins = 2131231696;
			
			public const int south = 2131231697;
			
			public const int spacer = 2131231698;
			
			public const int special_effects_controller_view_tag = 2131231699;
			
			public const int splashscreen_icon_view = 2131231700;
			
			public const int spline = 2131231701;
			
			public const int split_action_bar = 2131231702;
			
			public const int spread = 2131231703;
			
			public const int spread_inside = 2131231704;
			
			public const int spring = 2131231705;
			
			public const int square = 2131231706;
			
			public const int src_atop = 2131231707;
			
			public const int src_in = 2131231708;
			
			public const int src_over = 2131231709;
			
			public const int Stack = 2131230767;
			
			public const int Stack100 = 2131230768;
			
			public const int standard = 2131231710;
			
			public const int start = 2131231711;
			
			public const int startHorizontal = 2131231712;
			
			public const int startVertical = 2131231713;
			
			public const int start_time_textview = 2131231714;
			
			public const int staticLayout = 2131231715;
			
			public const int staticPostLayout = 2131231716;
			
			public const int status_bar_latest_event_content = 2131231717;
			
			public const int stop = 2131231718;
			
			public const int stretch = 2131231719;
			
			public const int studentLable = 2131231720;
			
			public const int studentList = 2131231721;
			
			public const int studentName = 2131231722;
			
			public const int subject = 2131231723;
			
			public const int submenuarrow = 2131231724;
			
			public const int submit_area = 2131231725;
			
			public const int suggestion_img = 2131231726;
			
			public const int suggestion_text = 2131231727;
			
			public const int supportScrollUp = 2131231728;
			
			public const int swiperefresh = 2131231730;
			
			public const int swipeRefreshLayout = 2131231729;
			
			public const int switchInActive = 2131231731;
			
			public const int switch_Contacts = 2131231732;
			
			public const int switch_districtmode = 2131231735;
			
			public const int switch_email = 2131231736;
			
			public const int switch_entrywithdrawal = 2131231737;
			
			public const int switch_FavArea = 2131231733;
			
			public const int switch_msg = 2131231738;
			
			public const int switch_notifySettings = 2131231739;
			
			public const int switch_Students = 2131231734;
			
			public const int switch_textvoice = 2131231740;
			
			public const int switch_voice = 2131231741;
			
			public const int SYM = 2131230763;
			
			public const int tabAbsense = 2131231742;
			
			public const int tabDismiss = 2131231743;
			
			public const int tabItemImageView = 2131231744;
			
			public const int tabItemTextView = 2131231745;
			
			public const int tabLayout = 2131231746;
			
			public const int tablayoutNew = 2131231751;
			
			public const int tabMode = 2131231747;
			
			public const int tabOther = 2131231748;
			
			public const int tabs = 2131231752;
			
			public const int tabSelecteView = 2131231749;
			
			public const int tabTardy = 2131231750;
			
			public const int tag_accessibility_actions = 2131231753;
			
			public const int tag_accessibility_clickable_spans = 2131231754;
			
			public const int tag_accessibility_heading = 2131231755;
			
			public const int tag_accessibility_pane_title = 2131231756;
			
			public const int tag_on_apply_window_listener = 2131231757;
			
			public const int tag_on_receive_content_listener = 2131231758;
			
			public const int tag_on_receive_content_mime_types = 2131231759;
			
			public const int tag_screen_reader_focusable = 2131231760;
			
			public const int tag_state_description = 2131231761;
			
			public const int tag_transition_group = 2131231762;
			
			public const int tag_unhandled_key_event_manager = 2131231763;
			
			public const int tag_unhandled_key_listeners = 2131231764;
			
			public const int tag_window_insets_animation_callback = 2131231765;
			
			public const int taptoretry = 2131231766;
			
			public const int taptoretrymsg = 2131231767;
			
			public const int tardyView = 2131231768;
			
			public const int telerikCut = 2131231769;
			
			public const int telerikRounded = 2131231770;
			
			public const int test_checkbox_android_button_tint = 2131231771;
			
			public const int test_checkbox_app_button_tint = 2131231772;
			
			public const int text = 2131231773;
			
			public const int text1 = 2131231774;
			
			public const int text2 = 2131231775;
			
			public const int textEnd = 2131231776;
			
			public const int textinput_counter = 2131231785;
			
			public const int textinput_error = 2131231786;
			
			public const int textinput_helper_text = 2131231787;
			
			public const int textSpacerNoButtons = 2131231777;
			
			public const int textSpacerNoTitle = 2131231778;
			
			public const int textStart = 2131231779;
			
			public const int textView1 = 2131231780;
			
			public const int text_demoLabel = 2131231781;
			
			public const int text_input_end_icon = 2131231782;
			
			public const int text_input_start_icon = 2131231783;
			
			public const int text_switcher = 2131231784;
			
			public const int time = 2131231788;
			
			public const int TimeOfDay = 2131230771;
			
			public const int title = 2131231789;
			
			public const int titleDividerNoCustom = 2131231790;
			
			public const int title_template = 2131231791;
			
			public const int title_textview = 2131231792;
			
			public const int toggle = 2131231795;
			
			public const int to_arrow = 2131231793;
			
			public const int to_time = 2131231794;
			
			public const int tooltip_content_container = 2131231796;
			
			public const int Top = 2131230772;
			
			public const int top = 2131231797;
			
			public const int topPanel = 2131231798;
			
			public const int TOP_END = 2131230769;
			
			public const int TOP_START = 2131230770;
			
			public const int top_to_bottom = 2131231799;
			
			public const int touch_outside = 2131231800;
			
			public const int trackball_points_list = 2131231801;
			
			public const int transitionToEnd = 2131231802;
			
			public const int transitionToStart = 2131231803;
			
			public const int transition_current_scene = 2131231804;
			
			public const int transition_layout_save = 2131231805;
			
			public const int transition_position = 2131231806;
			
			public const int transition_scene_layoutid_cache = 2131231807;
			
			public const int transition_transform = 2131231808;
			
			public const int triangle = 2131231809;
			
			public const int tv_absenceCount = 2131231824;
			
			public const int tv_absences = 2131231825;
			
			public const int tv_attendance = 2131231827;
			
			public const int tv_att_status_code = 2131231826;
			
			public const int tv_blankPercentage = 2131231828;
			
			public const int tv_blankValue = 2131231829;
			
			public const int tv_bottomSpace = 2131231830;
			
			public const int tv_cancel = 2131231831;
			
			public const int tv_cardTitle = 2131231832;
			
			public const int tv_Change = 2131231810;
			
			public const int tv_close = 2131231833;
			
			public const int tv_comment = 2131231834;
			
			public const int tv_commentName = 2131231835;
			
			public const int tv_contact = 2131231836;
			
			public const int tv_delinfo = 2131231837;
			
			public const int tv_description = 2131231838;
			
			public const int tv_dismissalCount = 2131231839;
			
			public const int tv_dismissals = 2131231840;
			
			public const int tv_email_displayname = 2131231841;
			
			public const int tv_email_subject = 2131231842;
			
			public const int tv_emillist = 2131231843;
			
			public const int tv_errorMessage = 2131231844;
			
			public const int tv_errorText = 2131231845;
			
			public const int tv_error_popup = 2131231846;
			
			public const int tv_extra_count = 2131231847;
			
			public const int tv_femalePercentage = 2131231848;
			
			public const int tv_femaleValue = 2131231849;
			
			public const int tv_fieldname = 2131231852;
			
			public const int tv_fieldName = 2131231850;
			
			public const int tv_fieldValue = 2131231851;
			
			public const int tv_fingerprint_status = 2131231853;
			
			public const int tv_firstGradeID = 2131231854;
			
			public const int tv_firstMP = 2131231855;
			
			public const int tv_fromtoDate = 2131231856;
			
			public const int tv_gbName = 2131231857;
			
			public const int tv_gradeBookName = 2131231858;
			
			public const int tv_gradeDetail = 2131231859;
			
			public const int tv_GradeID = 2131231811;
			
			public const int tv_grades = 2131231860;
			
			public const int tv_header = 2131231861;
			
			public const int tv_Header = 2131231812;
			
			public const int tv_headerWithCount = 2131231862;
			
			public const int tv_incidentbtn = 2131231865;
			
			public const int tv_incidentCount = 2131231863;
			
			public const int tv_incidentName = 2131231864;
			
			public const int tv_incidentsValue = 2131231866;
			
			public const int tv_itemName = 2131231867;
			
			public const int tv_itemValue = 2131231868;
			
			public const int tv_lblsub1 = 2131231869;
			
			public const int tv_lblsub2 = 2131231870;
			
			public const int tv_lblsub3 = 2131231871;
			
			public const int tv_Login = 2131231813;
			
			public const int tv_login = 2131231872;
			
			public const int tv_LoginWithLoader = 2131231814;
			
			public const int tv_logout = 2131231873;
			
			public const int tv_logout_cancel = 2131231874;
			
			public const int tv_malePercentage = 2131231875;
			
			public const int tv_maleValue = 2131231876;
			
			public const int tv_MpID = 2131231815;
			
			public const int tv_name = 2131231877;
			
			public const int tv_next = 2131231878;
			
			public const int tv_nonAuthenticationDesc = 2131231879;
			
			public const int tv_noresult = 2131231880;
			
			public const int tv_notext = 2131231881;
			
			public const int tv_notifySettings = 2131231882;
			
			public const int tv_ok = 2131231883;
			
			public const int tv_okbtn = 2131231884;
			
			public const int tv_okbtnPermission = 2131231885;
			
			public const int tv_okbtnwarning = 2131231886;
			
			public const int tv_other = 2131231887;
			
			public const int tv_otherCount = 2131231888;
			
			public const int tv_outstanding_count = 2131231889;
			
			public const int tv_permission_Desc = 2131231890;
			
			public const int tv_permission_Heading = 2131231891;
			
			public const int tv_popupHeading = 2131231892;
			
			public const int tv_Psd_show = 2131231816;
			
			public const int tv_recipientslist = 2131231893;
			
			public const int tv_relation = 2131231894;
			
			public const int tv_SchoolName = 2131231817;
			
			public const int tv_SchoolName_main = 2131231818;
			
			public const int tv_secondGradeID = 2131231895;
			
			public const int tv_secondMP = 2131231896;
			
			public const int tv_sectionID = 2131231897;
			
			public const int tv_seeAll = 2131231898;
			
			public const int tv_selectedValue = 2131231899;
			
			public const int tv_send = 2131231900;
			
			public const int tv_sendnotifysuccess = 2131231901;
			
			public const int tv_sendnotifywarning = 2131231902;
			
			public const int tv_sendtoHeading = 2131231903;
			
			public const int tv_sendtolist = 2131231906;
			
			public const int tv_sendtoStudentslist = 2131231905;
			
			public const int tv_sendtoStudents_Heading = 2131231904;
			
			public const int tv_served_count = 2131231907;
			
			public const int tv_sideColor = 2131231908;
			
			public const int tv_Skip = 2131231819;
			
			public const int tv_sorry = 2131231909;
			
			public const int tv_studentTotalvalue = 2131231910;
			
			public const int tv_summaryTitle = 2131231911;
			
			public const int tv_swipetosend = 2131231912;
			
			public const int tv_tab = 2131231913;
			
			public const int tv_tardy = 2131231914;
			
			public const int tv_tardyCount = 2131231915;
			
			public const int tv_teacheName = 2131231916;
			
			public const int tv_teacherName = 2131231917;
			
			public const int tv_textmessagelist = 2131231918;
			
			public const int tv_title = 2131231919;
			
			public const int tv_TTVHintMessage = 2131231820;
			
			public const int tv_UserID = 2131231821;
			
			public const int tv_Username = 2131231822;
			
			public const int tv_voicemesage_id = 2131231920;
			
			public const int tv_voicemessagerecordinglist = 2131231922;
			
			public const int tv_voicemessageTTVlist = 2131231921;
			
			public const int tv_WrongMessage = 2131231823;
			
			public const int txDesc = 2131231923;
			
			public const int txFilter = 2131231924;
			
			public const int txtAttComment = 2131231925;
			
			public const int txtAttDate = 2131231926;
			
			public const int txtAttDay = 2131231927;
			
			public const int txtAttTimeFirst = 2131231928;
			
			public const int txtAttTimeSecond = 2131231929;
			
			public const int txtAttTitleFirst = 2131231930;
			
			public const int txtAttTitleSecond = 2131231931;
			
			public const int txtBack = 2131231932;
			
			public const int txtChildCount = 2131231933;
			
			public const int txtChildTitle = 2131231934;
			
			public const int txtComment = 2131231935;
			
			public const int txtDate = 2131231936;
			
			public const int txtDateRange = 2131231937;
			
			public const int txtDateRangeValue = 2131231938;
			
			public const int txtdays = 2131232064;
			
			public const int txtDescription = 2131231939;
			
			public const int txtError = 2131231940;
			
			public const int txtFilterValue = 2131231941;
			
			public const int txtFromDate = 2131231942;
			
			public const int txtGrade = 2131231943;
			
			public const int txtGradeName = 2131231944;
			
			public const int txtGroupCount = 2131231945;
			
			public const int txtGroupName = 2131231946;
			
			public const int txtInfraction = 2131231947;
			
			public const int txtItem = 2131231948;
			
			public const int txtLoginType = 2131231949;
			
			public const int txtMinSearch = 2131231950;
			
			public const int txtName = 2131231951;
			
			public const int txtNameFormat = 2131231952;
			
			public const int txtNoDataSearch = 2131231953;
			
			public const int txtnoGrade = 2131232065;
			
			public const int txtNumberOfAttach = 2131231954;
			
			public const int txtResultCount = 2131231955;
			
			public const int txtRetry = 2131231956;
			
			public const int txtRetryMessage = 2131231957;
			
			public const int txtRotation = 2131231958;
			
			public const int txtSchoolName = 2131231959;
			
			public const int txtSelected = 2131231960;
			
			public const int txtStudentApId = 2131231961;
			
			public const int txtSubject = 2131231963;
			
			public const int txtSubmitted = 2131231964;
			
			public const int txtSubTitle = 2131231962;
			
			public const int txtTabItem = 2131231965;
			
			public const int txtTitle = 2131231966;
			
			public const int txtToDate = 2131231967;
			
			public const int txtTotal = 2131231968;
			
			public const int txtTotalGrade = 2131231969;
			
			public const int txtTotalGrade1 = 2131231970;
			
			public const int txtTotalGrade2 = 2131231971;
			
			public const int txt_about = 2131231985;
			
			public const int txt_abseneceCount = 2131231986;
			
			public const int txt_abseneceTitle = 2131231987;
			
			public const int txt_all_both_Label = 2131231989;
			
			public const int txt_all_Header = 2131231988;
			
			public const int txt_all_staff_Label = 2131231990;
			
			public const int txt_all_student_Label = 2131231991;
			
			public const int txt_attendanceCount = 2131231992;
			
			public const int txt_attendanceTitle = 2131231993;
			
			public const int txt_cmntFieldName = 2131231994;
			
			public const int txt_cmpy = 2131231995;
			
			public const int txt_comments = 2131231996;
			
			public const int txt_Continue = 2131231972;
			
			public const int txt_date = 2131231997;
			
			public const int txt_Date = 2131231973;
			
			public const int txt_day = 2131231998;
			
			public const int txt_desc = 2131231999;
			
			public const int txt_dismissCount = 2131232000;
			
			public const int txt_dismissTitle = 2131232001;
			
			public const int txt_district_gradeinfo = 2131232002;
			
			public const int txt_done = 2131232003;
			
			public const int txt_email = 2131232004;
			
			public const int txt_fieldLabel = 2131232005;
			
			public const int txt_gradeList = 2131232006;
			
			public const int txt_gradeName = 2131232007;
			
			public const int txt_gradeslabel = 2131232010;
			
			public const int txt_grades_Header = 2131232008;
			
			public const int txt_grades_Label = 2131232009;
			
			public const int txt_gradetitle = 2131232011;
			
			public const int txt_groupBy = 2131232012;
			
			public const int txt_header = 2131232013;
			
			public const int txt_Header = 2131231974;
			
			public const int txt_heading = 2131232014;
			
			public const int txt_Id = 2131231975;
			
			public const int txt_IdLabel = 2131231976;
			
			public const int txt_incident_date = 2131232015;
			
			public const int txt_incident_label = 2131232016;
			
			public const int txt_incidentyear = 2131232017;
			
			public const int txt_individual_Header = 2131232018;
			
			public const int txt_individual_staff_Label = 2131232019;
			
			public const int txt_individual_student_Label = 2131232020;
			
			public const int txt_lbl1 = 2131232021;
			
			public const int txt_lbl2 = 2131232022;
			
			public const int txt_lbl3 = 2131232023;
			
			public const int txt_lbl4 = 2131232024;
			
			public const int txt_logout = 2131232025;
			
			public const int txt_Modified = 2131231977;
			
			public const int txt_ModifiedLabel = 2131231978;
			
			public const int txt_monthyear = 2131232026;
			
			public const int txt_msg = 2131232027;
			
			public const int txt_name = 2131232028;
			
			public const int txt_new_incident = 2131232029;
			
			public const int txt_new_notify = 2131232030;
			
			public const int txt_next = 2131232031;
			
			public const int txt_nodata = 2131232032;
			
			public const int txt_notes = 2131232033;
			
			public const int txt_notifyLabel = 2131232034;
			
			public const int txt_otherCount = 2131232035;
			
			public const int txt_otherTitle = 2131232036;
			
			public const int txt_PermissionDesc = 2131231979;
			
			public const int txt_PermissionTitle = 2131231980;
			
			public const int txt_policy = 2131232037;
			
			public const int txt_preview = 2131232038;
			
			public const int txt_recording = 2131232039;
			
			public const int txt_recordingname = 2131232040;
			
			public const int txt_result = 2131232041;
			
			public const int txt_SaveAndExit = 2131231981;
			
			public const int txt_schoolname2 = 2131232042;
			
			public const int txt_selectedID = 2131232043;
			
			public const int txt_selectedIDLabel = 2131232044;
			
			public const int txt_selectedTitle = 2131232045;
			
			public const int txt_selection_count = 2131232046;
			
			public const int txt_selectvoice = 2131232047;
			
			public const int txt_sendconfirm = 2131232048;
			
			public const int txt_settings = 2131232049;
			
			public const int txt_studentCount = 2131232050;
			
			public const int txt_studentname = 2131232051;
			
			public const int txt_studentpic = 2131232052;
			
			public const int txt_sub_heading = 2131232053;
			
			public const int txt_tap = 2131232054;
			
			public const int txt_tardyCount = 2131232055;
			
			public const int txt_tardyTitle = 2131232056;
			
			public const int txt_textvoice = 2131232057;
			
			public const int txt_thenBy = 2131232058;
			
			public const int txt_Used = 2131231982;
			
			public const int txt_UsedLabel = 2131231983;
			
			public const int txt_username = 2131232059;
			
			public const int txt_version = 2131232060;
			
			public const int txt_voice = 2131232061;
			
			public const int txt_voicecall = 2131232062;
			
			public const int txt_voicecontent = 2131232063;
			
			public const int txt_WithOutSaveAndExit = 2131231984;
			
			public const int typeLabel = 2131232066;
			
			public const int @unchecked = 2131232067;
			
			public const int uniform = 2131232068;
			
			public const int unlabeled = 2131232069;
			
			public const int up = 2131232070;
			
			public const int useLogo = 2131232071;
			
			public const int value = 2131232072;
			
			public const int verificationLabel = 2131232073;
			
			public const int vertical = 2131232074;
			
			public const int verticalLine = 2131232075;
			
			public const int vertical_only = 2131232076;
			
			public const int view = 2131232077;
			
			public const int view1 = 2131232078;
			
			public const int view2 = 2131232079;
			
			public const int view3 = 2131232080;
			
			public const int view4 = 2131232081;
			
			public const int view5 = 2131232082;
			
			public const int view6 = 2131232083;
			
			public const int viewbottom = 2131232100;
			
			public const int viewCircleFirst = 2131232084;
			
			public const int viewCircleSecond = 2131232085;
			
			public const int viewExtra = 2131232086;
			
			public const int viewOutStanding = 2131232087;
			
			public const int viewPager = 2131232088;
			
			public const int viewpager = 2131232101;
			
			public const int viewpagerIncident = 2131232102;
			
			public const int viewpager_Demographics = 2131232103;
			
			public const int viewpager_NotifySettings = 2131232104;
			
			public const int viewServed = 2131232089;
			
			public const int view_bottomMargin = 2131232094;
			
			public const int view_BottomSpace = 2131232090;
			
			public const int view_EmailLine = 2131232091;
			
			public const int view_Line = 2131232092;
			
			public const int view_offset_helper = 2131232095;
			
			public const int view_PsdLine = 2131232093;
			
			public const int view_transition = 2131232096;
			
			public const int view_tree_lifecycle_owner = 2131232097;
			
			public const int view_tree_saved_state_registry_owner = 2131232098;
			
			public const int view_tree_view_model_store_owner = 2131232099;
			
			public const int Visible = 2131230773;
			
			public const int visible = 2131232105;
			
			public const int visible_removing_fragment_view_tag = 2131232106;
			
			public const int webview = 2131232107;
			
			public const int Week = 2131230774;
			
			public const int west = 2131232108;
			
			public const int withText = 2131232109;
			
			public const int wrap = 2131232110;
			
			public const int wrap_content = 2131232111;
			
			public const int wrap_content_constrained = 2131232112;
			
			public const int xText = 2131232113;
			
			public const int x_left = 2131232114;
			
			public const int x_right = 2131232115;
			
			public const int Year = 2131230775;
			
			public const int yText = 2131232116;
			
			public const int BackLayout = 2131232117;
			
			public const int BottomNavigation = 2131232118;
			
			public const int CalendarDisplay = 2131232119;
			
			public const int CalendarHeaderPickedDate = 2131232120;
			
			public const int CalendarNextMonth = 2131232121;
			
			public const int CalendarPrevMonth = 2131232122;
			
			public const int CalendarView = 2131232123;
			
			public const int Close_Button = 2131232124;
			
			public const int Gradelevelsadapter_Linez = 2131232125;
			
			public const int LinearLayout_LastItem = 2131232126;
			
			public const int NoCardData = 2131232127;
			
			public const int NodataLayout = 2131232128;
			
			public const int Progress = 2131232129;
			
			public const int RelChild = 2131232130;
			
			public const int ScreenTitle = 2131232131;
			
			public const int SelectedCount = 2131232132;
			
			public const int ShimmerLayout = 2131232133;
			
			public const int TV_NectBtn = 2131232134;
			
			public const int Text = 2131232135;
			
			public const int TxtChildCount = 2131232136;
			
			public const int TxtChildTitle = 2131232137;
			
			public const int _mainProgressBar = 2131232138;
			
			public const int ab_absentCount = 2131232139;
			
			public const int ab_dismissalCount = 2131232140;
			
			public const int ab_otherCount = 2131232141;
			
			public const int ab_tardyCount = 2131232142;
			
			public const int absences_count = 2131232143;
			
			public const int absent = 2131232144;
			
			public const int absentCount = 2131232145;
			
			public const int absentHeader = 2131232146;
			
			public const int absentView = 2131232147;
			
			public const int addtofavtoggle = 2131232148;
			
			public const int attendance_no_rights_tv = 2131232149;
			
			public const int attendance_recycler_view = 2131232150;
			
			public const int back = 2131232151;
			
			public const int backButtonLayoutAP = 2131232152;
			
			public const int back_arrow = 2131232153;
			
			public const int bottomPart = 2131232154;
			
			public const int bottom_space = 2131232155;
			
			public const int btnAddAction = 2131232156;
			
			public const int btnAddInfraction = 2131232157;
			
			public const int btnAddPlace = 2131232158;
			
			public const int btnAddStaff = 2131232159;
			
			public const int btnClear = 2131232160;
			
			public const int btnCompare = 2131232161;
			
			public const int btnOK = 2131232162;
			
			public const int btnStudentDetails = 2131232163;
			
			public const int btnTryAgain = 2131232164;
			
			public const int btn_next = 2131232165;
			
			public const int btn_popup_cancel = 2131232166;
			
			public const int btn_popup_ok = 2131232167;
			
			public const int btn_retry = 2131232168;
			
			public const int btn_verify = 2131232169;
			
			public const int btnretry = 2131232170;
			
			public const int calendarDisplay = 2131232171;
			
			public const int calendar_holder = 2131232172;
			
			public const int calldialer = 2131232173;
			
			public const int cb_grade = 2131232174;
			
			public const int chartProgressBar = 2131232175;
			
			public const int chartStudentTallyWrapper = 2131232176;
			
			public const int chartWrapper = 2131232177;
			
			public const int chbox_NotifysetingsName = 2131232178;
			
			public const int checkBoxImageView = 2131232179;
			
			public const int chk_ApplpockPopup = 2131232180;
			
			public const int close_again = 2131232181;
			
			public const int contact_call = 2131232182;
			
			public const int contact_cancel = 2131232183;
			
			public const int contact_heading = 2131232184;
			
			public const int contact_name = 2131232185;
			
			public const int contact_relation = 2131232186;
			
			public const int course_term_grade_id = 2131232187;
			
			public const int darkProgress = 2131232188;
			
			public const int dateDisplay = 2131232189;
			
			public const int datePicker = 2131232190;
			
			public const int date_area = 2131232191;
			
			public const int day = 2131232192;
			
			public const int deleteIcon = 2131232193;
			
			public const int deleteLayout = 2131232194;
			
			public const int desc_text = 2131232195;
			
			public const int dialog_file_ok = 2131232196;
			
			public const int dismiss = 2131232197;
			
			public const int dismissCount = 2131232198;
			
			public const int dismissHeader = 2131232199;
			
			public const int dismissals_count = 2131232200;
			
			public const int districtLayout = 2131232201;
			
			public const int divider_view = 2131232202;
			
			
			public const int edit = 2131232204;
			
			public const int edit_emailname = 2131232205;
			
			public const int edit_mesage = 2131232206;
			
			public const int edit_message = 2131232207;
			
			public const int edit_subject = 2131232208;
			
			public const int edit_textvoice = 2131232209;
			
			public const int edtAddBtn = 2131232210;
			
			public const int edtFilterValue = 2131232211;
			
			public const int edt_code = 2131232212;
			
			public const int edt_comment = 2131232213;
			
			public const int el_studentContactList = 2131232214;
			
			public const int emailbox = 2131232215;
			
			public const int emailtick = 2131232216;
			
			public const int emergency_popup = 2131232217;
			
			public const int errorLayout = 2131232218;
			
			public const int etComment = 2131232219;
			
			public const int et_popup_pass = 2131232220;
			
			public const int exclamation = 2131232221;
			
			public const int expand_list = 2131232222;
			
			public const int expandableListView = 2131232223;
			
			public const int extra_cnt = 2131232224;
			
			public const int extra_ll = 2131232225;
			
			public const int fieldList = 2131232226;
			
			public const int file_delete = 2131232227;
			
			public const int file_name = 2131232228;
			
			public const int filterRecyclerView = 2131232229;
			
			public const int fingerprint_status = 2131232230;
			
			public const int firstgradeid = 2131232231;
			
			public const int firstmp = 2131232232;
			
			public const int frameLayout = 2131232233;
			
			public const int fromTime = 2131232234;
			
			public const int fv_fragmentContainer = 2131232235;
			
			public const int gradeItemArea1 = 2131232236;
			
			public const int gradeItemArea2 = 2131232237;
			
			public const int gradeSelection = 2131232238;
			
			public const int grade_list_icon = 2131232239;
			
			public const int grades_Active = 2131232240;
			
			public const int grades_Cancel = 2131232241;
			
			public const int grades_Next = 2131232242;
			
			public const int grades_Option = 2131232243;
			
			public const int grades_recycler_view = 2131232244;
			
			public const int header = 2131232245;
			
			public const int headerBackButton = 2131232246;
			
			public const int headerTitle = 2131232247;
			
			public const int history_date = 2131232248;
			
			public const int ic_demo = 2131232249;
			
			public const int ic_message = 2131232250;
			
			
			public const int im_icon_1 = 2131232252;
			
			public const int im_icon_2 = 2131232253;
			
			public const int imageView_incidentCount = 2131232254;
			
			public const int image_close = 2131232255;
			
			public const int imgArrow = 2131232256;
			
			public const int imgBack = 2131232257;
			
			public const int imgBtn_back = 2131232258;
			
			public const int imgCancel = 2131232259;
			
			public const int imgGradeSelection = 2131232260;
			
			public const int imgRadioButton = 2131232261;
			
			public const int imgSettings = 2131232262;
			
			public const int imgStudent = 2131232263;
			
			public const int img_ADLogo = 2131232264;
			
			public const int img_Fingerprint = 2131232265;
			
			public const int img_ckbox = 2131232266;
			
			public const int img_cloud = 2131232267;
			
			public const int img_delete = 2131232268;
			
			public const int img_gradeSelection = 2131232269;
			
			public const int img_menudot = 2131232270;
			
			public const int img_phone = 2131232271;
			
			public const int img_popclose = 2131232272;
			
			public const int img_reload = 2131232273;
			
			public const int img_selection = 2131232274;
			
			public const int img_sms = 2131232275;
			
			public const int img_studentview = 2131232276;
			
			public const int imgrememberCheckbox = 2131232277;
			
			public const int incidentDate = 2131232278;
			
			public const int incidentNoData = 2131232279;
			
			public const int incident_date = 2131232280;
			
			public const int incident_name = 2131232281;
			
			public const int incident_no_rights_tv = 2131232282;
			
			public const int incident_rv = 2131232283;
			
			public const int incidentsRecyclerView = 2131232284;
			
			public const int incidents_rv = 2131232285;
			
			public const int infractionRecyclerView = 2131232286;
			
			public const int item_position = 2131232287;
			
			public const int ivBack = 2131232288;
			
			public const int ivLeftArrow = 2131232289;
			
			public const int ivParentProfile = 2131232290;
			
			public const int ivRightArrow = 2131232291;
			
			public const int ivScheduleList = 2131232292;
			
			public const int iv_exclamation = 2131232293;
			
			public const int layoutAddTagBackButton = 2131232294;
			
			public const int layoutLoadListError = 2131232295;
			
			public const int layoutMain = 2131232296;
			
			public const int layout_grade = 2131232297;
			
			public const int layout_includeGrade = 2131232298;
			
			public const int layout_includeStudents = 2131232299;
			
			public const int layout_individualstaff = 2131232300;
			
			public const int layout_individualstud = 2131232301;
			
			public const int layout_main = 2131232302;
			
			public const int layout_staff = 2131232303;
			
			public const int layout_stud = 2131232304;
			
			public const int layout_voicecall = 2131232305;
			
			public const int lb_selectedSchool_gradelevel = 2131232306;
			
			public const int lblCount = 2131232307;
			
			public const int lblCourseName = 2131232308;
			
			public const int lblDesc = 2131232309;
			
			public const int lblFilterValue = 2131232310;
			
			public const int lblGradesPostvalue = 2131232311;
			
			public const int lblGradesValue = 2131232312;
			
			public const int lblGrp = 2131232313;
			
			public const int lblId = 2131232314;
			
			public const int lblLineMain = 2131232315;
			
			public const int lblName = 2131232316;
			
			public const int lblProfileIcon = 2131232317;
			
			public const int lblStudentName = 2131232318;
			
			public const int lblSubTitle = 2131232319;
			
			public const int lblTitle = 2131232320;
			
			public const int linBack = 2131232321;
			
			public const int linLayoutAll = 2131232322;
			
			public const int line_Password = 2131232323;
			
			public const int line_userId = 2131232324;
			
			public const int linear2 = 2131232325;
			
			public const int linearProgressBar = 2131232326;
			
			public const int list = 2131232327;
			
			public const int listActionLayout = 2131232328;
			
			public const int listActions = 2131232329;
			
			public const int listDivider = 2131232330;
			
			public const int listview = 2131232331;
			
			public const int llContent = 2131232332;
			
			public const int llGradesAverage = 2131232333;
			
			public const int llGroupBy = 2131232334;
			
			public const int llHeaderBack = 2131232335;
			
			public const int llIncidenMain = 2131232336;
			
			public const int llIncidents = 2131232337;
			
			public const int llMainWorkdayView = 2131232338;
			
			public const int llNoAccessMessage = 2131232339;
			
			public const int llNoAttendences = 2131232340;
			
			public const int llNoComments = 2131232341;
			
			public const int llNoDataFound = 2131232342;
			
			public const int llNodata = 2131232343;
			
			public const int llReTry = 2131232344;
			
			public const int llRotation = 2131232345;
			
			public const int llSettingsDashboard = 2131232346;
			
			public const int llSettingsGradelevel = 2131232347;
			
			public const int llSettingsLogin = 2131232348;
			
			public const int llSettingsNameFormat = 2131232349;
			
			public const int llThenBy = 2131232350;
			
			public const int llTryAgain = 2131232351;
			
			public const int ll_BackButton = 2131232352;
			
			public const int ll_Contact = 2131232353;
			
			public const int ll_ContactData = 2131232354;
			
			public const int ll_absentCount = 2131232355;
			
			public const int ll_attendanceGrade = 2131232356;
			
			public const int ll_back = 2131232357;
			
			public const int ll_backButton = 2131232358;
			
			public const int ll_background = 2131232359;
			
			public const int ll_commonText = 2131232360;
			
			public const int ll_dismissalCount = 2131232361;
			
			public const int ll_entrypart = 2131232362;
			
			public const int ll_exclamationLayout = 2131232363;
			
			public const int ll_footer = 2131232364;
			
			public const int ll_front_image = 2131232365;
			
			public const int ll_incident = 2131232366;
			
			public const int ll_incident_count = 2131232367;
			
			public const int ll_item1 = 2131232368;
			
			public const int ll_login_Loader = 2131232369;
			
			public const int ll_logout = 2131232370;
			
			public const int ll_mainContant = 2131232371;
			
			public const int ll_noDataView = 2131232372;
			
			public const int ll_noIncident = 2131232373;
			
			public const int ll_noRightsView = 2131232374;
			
			public const int ll_no_data = 2131232375;
			
			public const int ll_nodataview = 2131232376;
			
			public const int ll_options_popup = 2131232377;
			
			public const int ll_otherCount = 2131232378;
			
			public const int ll_progress = 2131232379;
			
			public const int ll_recordings = 2131232380;
			
			public const int ll_relAfterSummaery = 2131232381;
			
			public const int ll_remember = 2131232382;
			
			public const int ll_retry = 2131232383;
			
			public const int ll_schoolname = 2131232384;
			
			public const int ll_tardyCount = 2131232385;
			
			public const int llay_progressBar = 2131232386;
			
			public const int llcomment = 2131232387;
			
			public const int llmain = 2131232388;
			
			public const int llpermissions = 2131232389;
			
			public const int llremovearea = 2131232390;
			
			public const int llresult = 2131232391;
			
			public const int llstudentTally = 2131232392;
			
			public const int llstudentimgarea = 2131232393;
			
			public const int loadProgress = 2131232394;
			
			public const int loadingLayout = 2131232395;
			
			public const int lthd = 2131232396;
			
			public const int mRecyclerView = 2131232397;
			
			public const int mainLayout = 2131232398;
			
			public const int menu_notification = 2131232399;
			
			public const int menu_searchstudent = 2131232400;
			
			
			public const int month_year = 2131232402;
			
			public const int msgbox = 2131232403;
			
			public const int msgtick = 2131232404;
			
			public const int my_view = 2131232405;
			
			public const int nameTxt = 2131232406;
			
			
			
			public const int new_file_attach = 2131232409;
			
			public const int noDataLayout = 2131232410;
			
			public const int noOfMsg = 2131232411;
			
			public const int noOfPage = 2131232412;
			
			public const int noPlaceLayout = 2131232413;
			
			public const int noSTaffLayout = 2131232414;
			
			public const int noStaffLayout = 2131232415;
			
			public const int noTabVisibility = 2131232416;
			
			public const int no_data_emergency_popup = 2131232417;
			
			public const int no_recordsFound = 2131232418;
			
			public const int nodata_layout = 2131232419;
			
			public const int notiDate = 2131232420;
			
			public const int notiLoader = 2131232421;
			
			public const int notiName = 2131232422;
			
			public const int notiNoData = 2131232423;
			
			public const int notiTitle = 2131232424;
			
			public const int notifyDeleteInfo = 2131232425;
			
			public const int notifySelectSchoolAdapterSelected_TextView = 2131232426;
			
			public const int notifySelectSchoolAdapter_TextView = 2131232427;
			
			public const int notifySettingsRv = 2131232428;
			
			public const int notify_attach = 2131232429;
			
			public const int notify_setting_category_name = 2131232430;
			
			public const int notify_textview = 2131232431;
			
			public const int notifyadapter_Header_headertitletvZ = 2131232432;
			
			public const int notifyadapter_filter_Go = 2131232433;
			
			public const int notifyadapter_filter_StaffName = 2131232434;
			
			public const int notifyselectSendto_NameTv = 2131232435;
			
			public const int notifysetting_switch = 2131232436;
			
			public const int notifytitleentry = 2131232437;
			
			public const int other = 2131232438;
			
			public const int otherCount = 2131232439;
			
			public const int otherHeader = 2131232440;
			
			public const int others_count = 2131232441;
			
			public const int outstanding_ll = 2131232442;
			
			public const int outstanding_tv = 2131232443;
			
			public const int parent_img_ll = 2131232444;
			
			public const int passwordEditText = 2131232445;
			
			public const int pbLoader = 2131232446;
			
			public const int pb_popup = 2131232447;
			
			public const int pb_schoolselection = 2131232448;
			
			public const int penaltytextview = 2131232449;
			
			public const int periodNumber = 2131232450;
			
			public const int periodNumberLayout = 2131232451;
			
			public const int permissionLayout = 2131232452;
			
			public const int pg_progress = 2131232453;
			
			public const int placeRecyclerview = 2131232454;
			
			public const int popup_msg = 2131232455;
			
			public const int professorName = 2131232456;
			
			public const int profileImageView = 2131232457;
			
			public const int profile_APId = 2131232458;
			
			public const int profile_Img = 2131232459;
			
			public const int profile_Name = 2131232460;
			
			public const int profile_icon = 2131232461;
			
			public const int progress = 2131232462;
			
			public const int progressAbsent = 2131232463;
			
			public const int progressBarBlack = 2131232464;
			
			public const int progressBarLayout = 2131232465;
			
			public const int progressDismissal = 2131232466;
			
			public const int progressOther = 2131232467;
			
			public const int progressTardy = 2131232468;
			
			public const int progress_bar_layout = 2131232469;
			
			public const int progress_layout = 2131232470;
			
			public const int progresslay = 2131232471;
			
			public const int progresslayblack = 2131232472;
			
			public const int progrss_bar = 2131232473;
			
			public const int radio_btn_schoolselection = 2131232474;
			
			public const int rb_all = 2131232475;
			
			public const int rb_app_pwd = 2131232476;
			
			public const int rb_fingerprint = 2131232477;
			
			public const int rb_householdonly = 2131232478;
			
			public const int rb_nohousehold = 2131232479;
			
			public const int rb_primary = 2131232480;
			
			public const int rb_relation = 2131232481;
			
			public const int rb_selectedDate = 2131232482;
			
			public const int rc_contacts = 2131232483;
			
			public const int rc_stafflist = 2131232484;
			
			public const int rcv_AttendanceDetail = 2131232485;
			
			public const int rdSelect = 2131232486;
			
			public const int recyclerIncident = 2131232487;
			
			public const int recyclerPenalty = 2131232488;
			
			public const int recyclerUnacknowledged = 2131232489;
			
			public const int recyclerView1 = 2131232490;
			
			public const int recyclerViewAction = 2131232491;
			
			public const int recyclerViewAdjust = 2131232492;
			
			public const int recyclerViewCredit = 2131232493;
			
			public const int recyclerViewFileList = 2131232494;
			
			public const int recyclerViewInfraction = 2131232495;
			
			public const int recyclerViewPlaces = 2131232496;
			
			public const int recyclerViewSchools = 2131232497;
			
			public const int recyclerViewSimple = 2131232498;
			
			public const int recyclerViewStaffs = 2131232499;
			
			public const int recyclerView_Attendance = 2131232500;
			
			public const int recyclerView_Comment = 2131232501;
			
			public const int recycler_add_parentview = 2131232502;
			
			public const int recycler_header_text = 2131232503;
			
			public const int recycler_view = 2131232504;
			
			public const int recylerViewAttendance = 2131232505;
			
			public const int recylerViewComment = 2131232506;
			
			public const int recylerViewCourse = 2131232507;
			
			public const int recylerview_Grades = 2131232508;
			
			public const int rel_first_code = 2131232509;
			
			public const int rel_second_code = 2131232510;
			
			public const int rel_summaryPopup = 2131232511;
			
			public const int rellistheader = 2131232512;
			
			public const int reloaadImage = 2131232513;
			
			public const int retry_btn = 2131232514;
			
			public const int retry_layout = 2131232515;
			
			public const int rightarrow = 2131232516;
			
			public const int rlBack = 2131232517;
			
			public const int rlMain = 2131232518;
			
			public const int rl_AboutUs = 2131232519;
			
			public const int rl_Privacy = 2131232520;
			
			public const int rl_app_pwd = 2131232521;
			
			public const int rl_delete = 2131232522;
			
			public const int rl_entry = 2131232523;
			
			public const int rl_fingerprint = 2131232524;
			
			public const int rl_mp_background = 2131232525;
			
			public const int rl_settings = 2131232526;
			
			public const int rl_swipeToSend = 2131232527;
			
			public const int roomNumber = 2131232528;
			
			public const int rvData = 2131232529;
			
			public const int rvIncident = 2131232530;
			
			public const int rvListTypes = 2131232531;
			
			public const int rvStuList = 2131232532;
			
			public const int rvStudentTally = 2131232533;
			
			public const int rv_emergencyContact = 2131232534;
			
			public const int schoolName = 2131232535;
			
			public const int schoolName2 = 2131232536;
			
			public const int schoolSelect_arrow = 2131232537;
			
			public const int school_name = 2131232538;
			
			public const int school_recyclerView = 2131232539;
			
			public const int school_selection_container = 2131232540;
			
			public const int schools_Active = 2131232541;
			
			public const int schools_Option = 2131232542;
			
			public const int searchBtn = 2131232543;
			
			public const int searchResultCount = 2131232544;
			
			public const int search_TabLayout = 2131232545;
			
			public const int search_ViewPager = 2131232546;
			
			public const int search_recycler_view = 2131232547;
			
			public const int secondgradeid = 2131232548;
			
			public const int secondmp = 2131232549;
			
			public const int selectedItemId = 2131232550;
			
			public const int selectedItemTitle = 2131232551;
			
			public const int selectedValue = 2131232552;
			
			public const int selectionRadioButton = 2131232553;
			
			public const int sendnotifysuccess = 2131232554;
			
			public const int serves_tv = 2131232555;
			
			public const int shimmer_grade_loader = 2131232556;
			
			public const int shimmer_z1 = 2131232557;
			
			public const int shimmer_z2 = 2131232558;
			
			public const int shimmer_z3 = 2131232559;
			
			public const int staffRecyclerview = 2131232560;
			
			public const int staff_Option = 2131232561;
			
			public const int staffs_Active = 2131232562;
			
			public const int statustextview = 2131232563;
			
			public const int stting = 2131232564;
			
			public const int studentImg = 2131232565;
			
			public const int studentSearchApId = 2131232566;
			
			public const int studentSearchName = 2131232567;
			
			public const int student_progress_swipe_container = 2131232568;
			
			public const int studentpic = 2131232569;
			
			public const int studentpic_text = 2131232570;
			
			public const int students_layout = 2131232571;
			
			public const int sw_entry = 2131232572;
			
			public const int swipeRefresh = 2131232573;
			
			public const int swipeToRefresh = 2131232574;
			
			public const int swipeToSend = 2131232575;
			
			public const int switch_contacts = 2131232576;
			
			public const int switch_students = 2131232577;
			
			public const int tSt_femaleCount = 2131232578;
			
			public const int tSt_femalePercentage = 2131232579;
			
			public const int tSt_maleCount = 2131232580;
			
			public const int tSt_malePercentage = 2131232581;
			
			public const int tSt_otherCount = 2131232582;
			
			public const int tSt_otherPercentage = 2131232583;
			
			public const int tSt_studentCount = 2131232584;
			
			public const int tabCompareColumn = 2131232585;
			
			public const int tab_assessments = 2131232586;
			
			public const int tab_selected = 2131232587;
			
			public const int tabs_view_pager = 2131232588;
			
			public const int taptoretry_lay = 2131232589;
			
			public const int tardies_count = 2131232590;
			
			public const int tardy = 2131232591;
			
			public const int tardyCount = 2131232592;
			
			public const int tardyHeader = 2131232593;
			
			public const int term_grade_id_name = 2131232594;
			
			public const int textCount = 2131232595;
			
			public const int textLine = 2131232596;
			
			public const int textNext = 2131232597;
			
			public const int textTotal = 2131232598;
			
			public const int textTotalSize = 2131232599;
			
			public const int textViewHeader = 2131232600;
			
			public const int textViewName = 2131232601;
			
			public const int textViewSelection = 2131232602;
			
			public const int textView_incidentName = 2131232603;
			
			public const int textView_infraction = 2131232604;
			
			public const int textView_name = 2131232605;
			
			public const int text_description = 2131232606;
			
			public const int text_field_1 = 2131232607;
			
			public const int text_number = 2131232608;
			
			public const int text_recording = 2131232609;
			
			public const int text_reend = 2131232610;
			
			public const int text_textvoice = 2131232611;
			
			public const int text_title = 2131232612;
			
			public const int toTime = 2131232613;
			
			public const int toolbarTitle = 2131232614;
			
			public const int toolbar_back = 2131232615;
			
			public const int tvButtonNote = 2131232616;
			
			public const int tvClose = 2131232617;
			
			public const int tvCourse = 2131232618;
			
			public const int tvDateHeader = 2131232619;
			
			public const int tvDays = 2131232620;
			
			public const int tvError = 2131232621;
			
			public const int tvFingerCancel = 2131232622;
			
			public const int tvGradesReport = 2131232623;
			
			public const int tvInProgress = 2131232624;
			
			public const int tvListType = 2131232625;
			
			public const int tvNavigationTitle = 2131232626;
			
			public const int tvNoData = 2131232627;
			
			public const int tvParentName = 2131232628;
			
			public const int tvRetry = 2131232629;
			
			public const int tvSection = 2131232630;
			
			public const int tvSelectedRotation = 2131232631;
			
			public const int tvTeacher = 2131232632;
			
			public const int tvTitle = 2131232633;
			
			public const int tvTodayDate = 2131232634;
			
			public const int tvTopic = 2131232635;
			
			public const int tvTotalWorkdays = 2131232636;
			
			public const int tvTxt = 2131232637;
			
			public const int tv_Backtohome = 2131232638;
			
			public const int tv_DateRange_val = 2131232639;
			
			public const int tv_Next = 2131232640;
			
			public const int tv_alertPopup_Prompt = 2131232641;
			
			public const int tv_apid = 2131232642;
			
			public const int tv_btn_cancel = 2131232643;
			
			public const int tv_entry_with = 2131232644;
			
			public const int tv_error_message = 2131232645;
			
			public const int tv_grade_name = 2131232646;
			
			public const int tv_id = 2131232647;
			
			public const int tv_incidentsCount = 2131232648;
			
			public const int tv_info = 2131232649;
			
			public const int tv_lbl_title = 2131232650;
			
			public const int tv_modified = 2131232651;
			
			public const int tv_mp_name = 2131232652;
			
			public const int tv_notifysetting_item = 2131232653;
			
			public const int tv_page_title = 2131232654;
			
			public const int tv_permission_descr = 2131232655;
			
			public const int tv_permission_heading = 2131232656;
			
			public const int tv_popup_heading = 2131232657;
			
			public const int tv_recordingname = 2131232658;
			
			public const int tv_restart1 = 2131232659;
			
			public const int tv_schoolselection_color = 2131232660;
			
			public const int tv_schoolselection_school_name = 2131232661;
			
			public const int tv_show = 2131232662;
			
			public const int tv_showPassword = 2131232663;
			
			public const int tv_student_info = 2131232664;
			
			public const int tv_studentcontact_emaillayoutseperator = 2131232665;
			
			public const int tv_ttv_hint_message = 2131232666;
			
			public const int tv_used = 2131232667;
			
			public const int tv_value = 2131232668;
			
			public const int tvbar_title = 2131232669;
			
			public const int tvname = 2131232670;
			
			public const int txtAdd = 2131232671;
			
			public const int txtAddNewIncident = 2131232672;
			
			public const int txtAlert = 2131232673;
			
			public const int txtApiErr = 2131232674;
			
			public const int txtCalenderDailyDetails = 2131232675;
			
			public const int txtCheck = 2131232676;
			
			public const int txtClose = 2131232677;
			
			public const int txtContactDescription = 2131232678;
			
			public const int txtContactTitle = 2131232679;
			
			public const int txtCopyright = 2131232680;
			
			public const int txtCourseTitle = 2131232681;
			
			public const int txtDay = 2131232682;
			
			public const int txtDefaultDate = 2131232683;
			
			public const int txtDistrictStaffHeaderTitle = 2131232684;
			
			public const int txtFieldName = 2131232685;
			
			public const int txtGradeLevelName = 2131232686;
			
			public const int txtGroupByTitle = 2131232687;
			
			public const int txtGroupByValue = 2131232688;
			
			public const int txtHeader = 2131232689;
			
			public const int txtHeaderBack = 2131232690;
			
			public const int txtHeaderBackSave = 2131232691;
			
			public const int txtIncidentCount = 2131232692;
			
			public const int txtIncidentName = 2131232693;
			
			public const int txtLabel = 2131232694;
			
			public const int txtLocation = 2131232695;
			
			public const int txtMPName = 2131232696;
			
			public const int txtMPValue = 2131232697;
			
			public const int txtMonthYear = 2131232698;
			
			public const int txtNext = 2131232699;
			
			public const int txtNo = 2131232700;
			
			public const int txtNodata = 2131232701;
			
			public const int txtOk = 2131232702;
			
			public const int txtPrevious = 2131232703;
			
			public const int txtSchoolScreenTitle = 2131232704;
			
			public const int txtScreenTitle = 2131232705;
			
			public const int txtSelect = 2131232706;
			
			public const int txtStudentTally = 2131232707;
			
			public const int txtSubjectName = 2131232708;
			
			public const int txtSubmited = 2131232709;
			
			public const int txtTeacherName = 2131232710;
			
			public const int txtThenByValue = 2131232711;
			
			public const int txtVersion = 2131232712;
			
			public const int txtYes = 2131232713;
			
			public const int txt_Notifysetings = 2131232714;
			
			public const int txt_StudentCount = 2131232715;
			
			public const int txt_SwipeToSend = 2131232716;
			
			public const int txt_Username = 2131232717;
			
			public const int txt_attComments = 2131232718;
			
			public const int txt_attendance_date = 2131232719;
			
			public const int txt_attendance_day = 2131232720;
			
			public const int txt_bottom_space = 2131232721;
			
			public const int txt_cancle = 2131232722;
			
			public const int txt_fieldname = 2131232723;
			
			public const int txt_goto = 2131232724;
			
			public const int txt_grade = 2131232725;
			
			public const int txt_gradeItemField = 2131232726;
			
			public const int txt_grade_allselected = 2131232727;
			
			public const int txt_grade_linear = 2131232728;
			
			public const int txt_header_result = 2131232729;
			
			public const int txt_incident_count = 2131232730;
			
			public const int txt_individualstud = 2131232731;
			
			public const int txt_month_Name = 2131232732;
			
			public const int txt_month_year = 2131232733;
			
			public const int txt_mp = 2131232734;
			
			public const int txt_noData = 2131232735;
			
			public const int txt_profile_name = 2131232736;
			
			public const int txt_retry = 2131232737;
			
			public const int txt_staff = 2131232738;
			
			public const int txt_stud = 2131232739;
			
			public const int txt_student_name = 2131232740;
			
			public const int txt_time_first = 2131232741;
			
			public const int txt_time_second = 2131232742;
			
			public const int txt_title_first = 2131232743;
			
			public const int txt_title_second = 2131232744;
			
			public const int txt_useremailid = 2131232745;
			
			public const int txt_value = 2131232746;
			
			public const int txt_yourcourse = 2131232747;
			
			public const int txtheaderStudent = 2131232748;
			
			public const int userEditText = 2131232749;
			
			public const int valueTxt = 2131232750;
			
			public const int value_field_1 = 2131232751;
			
			public const int verticalDivisor = 2131232752;
			
			public const int viewDivider = 2131232753;
			
			public const int view_bottom = 2131232754;
			
			public const int view_divider = 2131232755;
			
			public const int view_divider2 = 2131232756;
			
			public const int view_divider_permisson_generation = 2131232757;
			
			public const int view_et_pass_line = 2131232758;
			
			public const int view_line_footer = 2131232759;
			
			public const int view_pager = 2131232760;
			
			public const int viewadapterdivider = 2131232761;
			
			public const int viewpager_container = 2131232762;
			
			public const int voicetick = 2131232763;
			
			public const int vpCompareColumn = 2131232764;
			
			public const int vw_code_first = 2131232765;
			
			public const int vw_code_second = 2131232766;
			
			public const int vw_date_range_esrt_attendance = 2131232767;
			
			public const int warning_note = 2131232768;
			
			public const int wrongCountText = 2131232769;
			
			public const int year_tv = 2131232770;
		}
	}
}
#pragma warning restore 1591
