#pragma warning disable 1591

namespace BrideDex
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
			global::SQLite.Net.Platform.XamarinAndroid.Resource.String.ApplicationName = global::BrideDex.Resource.String.ApplicationName;
			global::SQLite.Net.Platform.XamarinAndroid.Resource.String.Hello = global::BrideDex.Resource.String.Hello;
		}

		public partial class Animation
		{
			
			// aapt resource value: 0x7f040000
			public const int fadein = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int fadeout = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int slide_in_left = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int slide_in_right = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int slide_out_left = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int slide_out_right = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int abc_fade_in = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int abc_fade_out = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int alpha_out = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int animTranslateSlideLeftEnter = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int animTranslateSlideLeftLeave = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int animTranslateSlideLeftOppositeEnter = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int animTranslateSlideLeftOppositeLeave = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int pull_in_left = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int push_out_right = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int right_in = 2130968591;
			
			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation()
			{
			}
		}
		
		public partial class Array
		{
			
			// aapt resource value: 0x7f090000
			public const int months = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int calendar_month_short = 2131296257;
			
			static Array()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array()
			{
			}
		}
		
		public partial class Attribute
		{
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Color
		{
			
			// aapt resource value: 0x7f060010
			public const int _button_default = 2131099664;
			
			// aapt resource value: 0x7f060004
			public const int actionbar_bg = 2131099652;
			
			// aapt resource value: 0x7f06000d
			public const int actionbar_divider_color = 2131099661;
			
			// aapt resource value: 0x7f060003
			public const int activity_bg = 2131099651;
			
			// aapt resource value: 0x7f060011
			public const int button_default = 2131099665;
			
			// aapt resource value: 0x7f060019
			public const int button_default_alt = 2131099673;
			
			// aapt resource value: 0x7f060012
			public const int button_pressed = 2131099666;
			
			// aapt resource value: 0x7f06001a
			public const int button_pressed_alt = 2131099674;
			
			// aapt resource value: 0x7f060017
			public const int button_pressed_group_header = 2131099671;
			
			// aapt resource value: 0x7f060013
			public const int button_selected = 2131099667;
			
			// aapt resource value: 0x7f06001b
			public const int button_selected_alt = 2131099675;
			
			// aapt resource value: 0x7f060018
			public const int button_selected_group_header = 2131099672;
			
			// aapt resource value: 0x7f06001c
			public const int button_text_default = 2131099676;
			
			// aapt resource value: 0x7f060005
			public const int content_bg = 2131099653;
			
			// aapt resource value: 0x7f06000c
			public const int divider = 2131099660;
			
			// aapt resource value: 0x7f060014
			public const int event_button_default = 2131099668;
			
			// aapt resource value: 0x7f060015
			public const int event_button_pressed = 2131099669;
			
			// aapt resource value: 0x7f060016
			public const int event_button_selected = 2131099670;
			
			// aapt resource value: 0x7f060020
			public const int event_concert = 2131099680;
			
			// aapt resource value: 0x7f06001f
			public const int event_congress = 2131099679;
			
			// aapt resource value: 0x7f06001d
			public const int event_fair_germany = 2131099677;
			
			// aapt resource value: 0x7f06001e
			public const int event_fair_international = 2131099678;
			
			// aapt resource value: 0x7f060000
			public const int grey = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int grey_halftrans = 2131099649;
			
			// aapt resource value: 0x7f06000b
			public const int image_default_bg = 2131099659;
			
			// aapt resource value: 0x7f06000e
			public const int indicator = 2131099662;
			
			// aapt resource value: 0x7f06000f
			public const int indicator_bg = 2131099663;
			
			// aapt resource value: 0x7f06000a
			public const int list_divider = 2131099658;
			
			// aapt resource value: 0x7f060002
			public const int red = 2131099650;
			
			// aapt resource value: 0x7f060009
			public const int tab_bar_color = 2131099657;
			
			// aapt resource value: 0x7f060006
			public const int text_default_color = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int text_grey_color = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int textcolor_actionbar = 2131099656;
			
			// aapt resource value: 0x7f060021
			public const int app_background_light = 2131099681;
			
			// aapt resource value: 0x7f060022
			public const int bg_subbar_color = 2131099682;
			
			// aapt resource value: 0x7f060023
			public const int blue = 2131099683;
			
			// aapt resource value: 0x7f060024
			public const int lightblue = 2131099684;
			
			// aapt resource value: 0x7f060025
			public const int violetblue = 2131099685;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public partial class Dimension
		{
			
			// aapt resource value: 0x7f070001
			public const int actionbar_divider_height = 2131165185;
			
			// aapt resource value: 0x7f070000
			public const int actionbar_height = 2131165184;
			
			// aapt resource value: 0x7f070002
			public const int actionbar_height_x2 = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int actionbar_item_height = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int actionbar_item_width = 2131165188;
			
			// aapt resource value: 0x7f07000f
			public const int apps_app_icon_size = 2131165199;
			
			// aapt resource value: 0x7f070009
			public const int button_height_2 = 2131165193;
			
			// aapt resource value: 0x7f070008
			public const int button_height_default = 2131165192;
			
			// aapt resource value: 0x7f07000a
			public const int button_width_max = 2131165194;
			
			// aapt resource value: 0x7f070006
			public const int listGroupHeaderHeight = 2131165190;
			
			// aapt resource value: 0x7f070005
			public const int listItemHeight = 2131165189;
			
			// aapt resource value: 0x7f070007
			public const int listItemHeightHome = 2131165191;
			
			// aapt resource value: 0x7f070010
			public const int margin_default = 2131165200;
			
			// aapt resource value: 0x7f070011
			public const int margin_default_half = 2131165201;
			
			// aapt resource value: 0x7f070013
			public const int margin_default_left = 2131165203;
			
			// aapt resource value: 0x7f070014
			public const int margin_default_right = 2131165204;
			
			// aapt resource value: 0x7f070012
			public const int margin_default_x2 = 2131165202;
			
			// aapt resource value: 0x7f070015
			public const int margin_icon_right = 2131165205;
			
			// aapt resource value: 0x7f07000c
			public const int thumb_height = 2131165196;
			
			// aapt resource value: 0x7f07000e
			public const int thumb_image_height = 2131165198;
			
			// aapt resource value: 0x7f07000d
			public const int thumb_image_width = 2131165197;
			
			// aapt resource value: 0x7f07000b
			public const int thumb_width = 2131165195;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int ab_background_textured_messe_ffm_grey = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ab_bottom_solid_messe_ffm_grey = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int ab_solid_messe_ffm_grey = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int ab_stacked_solid_messe_ffm_grey = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int ab_texture_tile_messe_ffm_grey = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int ab_transparent_messe_ffm_grey = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int actionbar_custom_button = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int black_image_background = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int custom_button = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int custom_button_alt = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int default_background = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int default_button_pressed = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int default_button_selector = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int default_groupheader = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int default_image_background = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int default_item = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int drawer_shadow = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int dropshadow_container = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int event_button = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int event_item = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int fragment_playlist = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int group_indicator_flickr = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int ic_action_accept = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int ic_action_import_export = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int ic_action_merge = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int ic_action_new = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int ic_action_next_item = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int ic_action_previous_item = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int ic_action_refresh = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int ic_action_remove = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int ic_action_remove_inv = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int ic_action_save = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int ic_action_search = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int ic_action_share = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int ic_action_web_site = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int ic_actionbar = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int ic_apps = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int ic_cal = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int ic_drawer = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int ic_info = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int ic_launcher = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int ic_media = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int ic_news = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int ic_play = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int ic_settings = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int ic_twitter = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int item_youtube = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int list_focused_messe_ffm_grey = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int list_pressed_messe_ffm_grey = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int main_visual = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int menu_dropdown_panel_messe_ffm_grey = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int progress_bg_messe_ffm_grey = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int progress_horizontal_messe_ffm_grey = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int progress_primary_messe_ffm_grey = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int progress_secondary_messe_ffm_grey = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int rounded = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int selectable_background_messe_ffm_grey = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int spinner_ab_default_messe_ffm_grey = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int spinner_ab_disabled_messe_ffm_grey = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int spinner_ab_focused_messe_ffm_grey = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int spinner_ab_pressed_messe_ffm_grey = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int spinner_background_ab_messe_ffm_grey = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int tab_indicator_ab_messe_ffm_grey = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int tab_selected_focused_messe_ffm_grey = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int tab_selected_messe_ffm_grey = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int tab_selected_pressed_messe_ffm_grey = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int tab_unselected_focused_messe_ffm_grey = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int tab_unselected_messe_ffm_grey = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int tab_unselected_pressed_messe_ffm_grey = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int yt_default = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int der_mensch_braucht_digital_600px = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int holder_image = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int no_image = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int placeholder = 2130837577;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f080007
			public const int actionbar_title = 2131230727;
			
			// aapt resource value: 0x7f080038
			public const int appinfo_text = 2131230776;
			
			// aapt resource value: 0x7f080037
			public const int appinfo_title = 2131230775;
			
			// aapt resource value: 0x7f080039
			public const int appinfo_version = 2131230777;
			
			// aapt resource value: 0x7f080019
			public const int button_close = 2131230745;
			
			// aapt resource value: 0x7f08002b
			public const int button_container = 2131230763;
			
			// aapt resource value: 0x7f080030
			public const int button_search = 2131230768;
			
			// aapt resource value: 0x7f08000b
			public const int calendarOverlay = 2131230731;
			
			// aapt resource value: 0x7f08003a
			public const int calendarOverlayText = 2131230778;
			
			// aapt resource value: 0x7f08000a
			public const int calendarView = 2131230730;
			
			// aapt resource value: 0x7f08001b
			public const int content = 2131230747;
			
			// aapt resource value: 0x7f080016
			public const int content_bg = 2131230742;
			
			// aapt resource value: 0x7f080008
			public const int content_frame = 2131230728;
			
			// aapt resource value: 0x7f080032
			public const int description = 2131230770;
			
			// aapt resource value: 0x7f080034
			public const int disclaimer_text = 2131230772;
			
			// aapt resource value: 0x7f080033
			public const int disclaimer_title = 2131230771;
			
			// aapt resource value: 0x7f08001a
			public const int divider = 2131230746;
			
			// aapt resource value: 0x7f08000c
			public const int drawer_layout = 2131230732;
			
			// aapt resource value: 0x7f08004b
			public const int drawertoggle = 2131230795;
			
			// aapt resource value: 0x7f08002f
			public const int edittext_search = 2131230767;
			
			// aapt resource value: 0x7f080031
			public const int expandablelist = 2131230769;
			
			// aapt resource value: 0x7f080012
			public const int fragment_container = 2131230738;
			
			// aapt resource value: 0x7f080004
			public const int fragment_flickr = 2131230724;
			
			// aapt resource value: 0x7f080003
			public const int fragment_youtube = 2131230723;
			
			// aapt resource value: 0x7f080010
			public const int gridView = 2131230736;
			
			// aapt resource value: 0x7f080017
			public const int head_con = 2131230743;
			
			// aapt resource value: 0x7f08001d
			public const int head_date = 2131230749;
			
			// aapt resource value: 0x7f080042
			public const int head_detail_1 = 2131230786;
			
			// aapt resource value: 0x7f080044
			public const int head_detail_2 = 2131230788;
			
			// aapt resource value: 0x7f08002d
			public const int header = 2131230765;
			
			// aapt resource value: 0x7f08003e
			public const int headline = 2131230782;
			
			// aapt resource value: 0x7f08001f
			public const int headline_city = 2131230751;
			
			// aapt resource value: 0x7f080021
			public const int headline_country = 2131230753;
			
			// aapt resource value: 0x7f080025
			public const int headline_cycle = 2131230757;
			
			// aapt resource value: 0x7f080027
			public const int headline_host = 2131230759;
			
			// aapt resource value: 0x7f080023
			public const int headline_location = 2131230755;
			
			// aapt resource value: 0x7f080029
			public const int headline_mail = 2131230761;
			
			// aapt resource value: 0x7f08001c
			public const int image = 2131230748;
			
			// aapt resource value: 0x7f080048
			public const int image_con = 2131230792;
			
			// aapt resource value: 0x7f080036
			public const int info_text = 2131230774;
			
			// aapt resource value: 0x7f080035
			public const int info_title = 2131230773;
			
			// aapt resource value: 0x7f080001
			public const int item_id = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int item_position = 2131230722;
			
			// aapt resource value: 0x7f080000
			public const int item_type = 2131230720;
			
			// aapt resource value: 0x7f080013
			public const int layer_frame = 2131230739;
			
			// aapt resource value: 0x7f080015
			public const int layout = 2131230741;
			
			// aapt resource value: 0x7f080014
			public const int left_drawer = 2131230740;
			
			// aapt resource value: 0x7f08002c
			public const int list_bg = 2131230764;
			
			// aapt resource value: 0x7f080041
			public const int mail = 2131230785;
			
			// aapt resource value: 0x7f08004a
			public const int menu_share = 2131230794;
			
			// aapt resource value: 0x7f08003f
			public const int name = 2131230783;
			
			// aapt resource value: 0x7f080049
			public const int open_url = 2131230793;
			
			// aapt resource value: 0x7f08000d
			public const int overlay_container = 2131230733;
			
			// aapt resource value: 0x7f080009
			public const int pager = 2131230729;
			
			// aapt resource value: 0x7f080040
			public const int phone = 2131230784;
			
			// aapt resource value: 0x7f080005
			public const int progressBar = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int progressBarFrag = 2131230726;
			
			// aapt resource value: 0x7f080011
			public const int progressIndicator = 2131230737;
			
			// aapt resource value: 0x7f08000e
			public const int right_drawer = 2131230734;
			
			// aapt resource value: 0x7f08000f
			public const int right_drawer_2 = 2131230735;
			
			// aapt resource value: 0x7f08002e
			public const int search_con = 2131230766;
			
			// aapt resource value: 0x7f08004c
			public const int search_toggle = 2131230796;
			
			// aapt resource value: 0x7f08001e
			public const int subtitle = 2131230750;
			
			// aapt resource value: 0x7f08003c
			public const int tabs = 2131230780;
			
			// aapt resource value: 0x7f080046
			public const int text1 = 2131230790;
			
			// aapt resource value: 0x7f080047
			public const int text2 = 2131230791;
			
			// aapt resource value: 0x7f080020
			public const int text_city = 2131230752;
			
			// aapt resource value: 0x7f080022
			public const int text_country = 2131230754;
			
			// aapt resource value: 0x7f080026
			public const int text_cycle = 2131230758;
			
			// aapt resource value: 0x7f080043
			public const int text_detail_1 = 2131230787;
			
			// aapt resource value: 0x7f080045
			public const int text_detail_2 = 2131230789;
			
			// aapt resource value: 0x7f080028
			public const int text_host = 2131230760;
			
			// aapt resource value: 0x7f080024
			public const int text_location = 2131230756;
			
			// aapt resource value: 0x7f08002a
			public const int text_mail = 2131230762;
			
			// aapt resource value: 0x7f080018
			public const int title = 2131230744;
			
			// aapt resource value: 0x7f08003b
			public const int webview = 2131230779;
			
			// aapt resource value: 0x7f08003d
			public const int youtube_progress = 2131230781;
			
			// aapt resource value: 0x7f08004d
			public const int action_bar_title = 2131230797;
			
			// aapt resource value: 0x7f08004e
			public const int action_filter = 2131230798;
			
			// aapt resource value: 0x7f08004f
			public const int action_share = 2131230799;
			
			// aapt resource value: 0x7f080050
			public const int bottomOuterBar = 2131230800;
			
			// aapt resource value: 0x7f080051
			public const int button_commit_search_close = 2131230801;
			
			// aapt resource value: 0x7f080052
			public const int container = 2131230802;
			
			// aapt resource value: 0x7f080053
			public const int detail_layout = 2131230803;
			
			// aapt resource value: 0x7f080054
			public const int drawer_list_1 = 2131230804;
			
			// aapt resource value: 0x7f080055
			public const int drawer_list_2 = 2131230805;
			
			// aapt resource value: 0x7f080056
			public const int event_close_button = 2131230806;
			
			// aapt resource value: 0x7f080057
			public const int event_date = 2131230807;
			
			// aapt resource value: 0x7f080058
			public const int event_title = 2131230808;
			
			// aapt resource value: 0x7f080059
			public const int gridview = 2131230809;
			
			// aapt resource value: 0x7f08005a
			public const int image_item_image = 2131230810;
			
			// aapt resource value: 0x7f08005b
			public const int imageView1 = 2131230811;
			
			// aapt resource value: 0x7f08005c
			public const int imageViewSponsorIcon = 2131230812;
			
			// aapt resource value: 0x7f08005d
			public const int interval_label = 2131230813;
			
			// aapt resource value: 0x7f08005e
			public const int interval_value = 2131230814;
			
			// aapt resource value: 0x7f08005f
			public const int layout_bg = 2131230815;
			
			// aapt resource value: 0x7f080060
			public const int left_icon = 2131230816;
			
			// aapt resource value: 0x7f080061
			public const int list_frame_wrapper = 2131230817;
			
			// aapt resource value: 0x7f080062
			public const int location_label = 2131230818;
			
			// aapt resource value: 0x7f080063
			public const int location_value = 2131230819;
			
			// aapt resource value: 0x7f080064
			public const int lv_activity_progress = 2131230820;
			
			// aapt resource value: 0x7f080065
			public const int mAction_bar = 2131230821;
			
			// aapt resource value: 0x7f080066
			public const int mail_label = 2131230822;
			
			// aapt resource value: 0x7f080067
			public const int mail_value = 2131230823;
			
			// aapt resource value: 0x7f080068
			public const int menu_calendar_month = 2131230824;
			
			// aapt resource value: 0x7f080069
			public const int menu_search = 2131230825;
			
			// aapt resource value: 0x7f08006a
			public const int mobile_website = 2131230826;
			
			// aapt resource value: 0x7f08006b
			public const int mViewPager = 2131230827;
			
			// aapt resource value: 0x7f08006c
			public const int organizer_label = 2131230828;
			
			// aapt resource value: 0x7f08006d
			public const int organizer_value = 2131230829;
			
			// aapt resource value: 0x7f08006e
			public const int overlay_fragment = 2131230830;
			
			// aapt resource value: 0x7f08006f
			public const int platz_label = 2131230831;
			
			// aapt resource value: 0x7f080070
			public const int platz_value = 2131230832;
			
			// aapt resource value: 0x7f080071
			public const int progress_bar_loading = 2131230833;
			
			// aapt resource value: 0x7f080072
			public const int search_list_layout = 2131230834;
			
			// aapt resource value: 0x7f080073
			public const int searchtext = 2131230835;
			
			// aapt resource value: 0x7f080074
			public const int t_appinfo_text = 2131230836;
			
			// aapt resource value: 0x7f080075
			public const int t_appinfo_title = 2131230837;
			
			// aapt resource value: 0x7f080076
			public const int t_appinfo_version = 2131230838;
			
			// aapt resource value: 0x7f080077
			public const int t_description = 2131230839;
			
			// aapt resource value: 0x7f080078
			public const int t_disclaimer_text = 2131230840;
			
			// aapt resource value: 0x7f080079
			public const int t_disclaimer_title = 2131230841;
			
			// aapt resource value: 0x7f08007a
			public const int t_headline = 2131230842;
			
			// aapt resource value: 0x7f08007b
			public const int t_info_text = 2131230843;
			
			// aapt resource value: 0x7f08007c
			public const int t_info_title = 2131230844;
			
			// aapt resource value: 0x7f08007d
			public const int t_mail = 2131230845;
			
			// aapt resource value: 0x7f08007e
			public const int t_phone = 2131230846;
			
			// aapt resource value: 0x7f08007f
			public const int t_title = 2131230847;
			
			// aapt resource value: 0x7f080080
			public const int textlabel1 = 2131230848;
			
			// aapt resource value: 0x7f080081
			public const int textlabel2 = 2131230849;
			
			// aapt resource value: 0x7f080082
			public const int textview1 = 2131230850;
			
			// aapt resource value: 0x7f080083
			public const int textview2 = 2131230851;
			
			// aapt resource value: 0x7f080084
			public const int time_label = 2131230852;
			
			// aapt resource value: 0x7f080085
			public const int time_value = 2131230853;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int actionbar_title = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int activity_apps = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int activity_articles = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int activity_calendar = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int activity_calendar_pager = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int activity_dash = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int activity_flickrgrid = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int activity_home = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int activity_imageview = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int activity_multimedia = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int activity_news = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int activity_pager = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int activity_videoplayer = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int dia_button = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int dialog_day = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int fragment_article = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int fragment_event = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int fragment_eventlist = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int fragment_expandablelist = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int fragment_filternavigation = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int fragment_flickr_list = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int fragment_image = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int fragment_imagegrid = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int fragment_impress = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int fragment_info = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int fragment_list = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int fragment_month = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int fragment_playlist = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int fragment_search_event = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int fragment_webview = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int fragment_youtube = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int fragment_youtube_list = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int groupheader_flickr = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int groupheader_news = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int item_app = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int item_contact = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int item_error = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int item_event_selected = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int item_event_unselected = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int item_flickr = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int item_group_header = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int item_group_header_drawer = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int item_home = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int item_image_in_grid = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int item_list_big = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int item_list_filter = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int item_list_filter_cal = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int item_list_news = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int item_list_twitter = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int item_loading = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int item_no_result = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int item_photogrid = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int item_two_lines = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int item_youtube = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int ActionbarTitle = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int activity_image_view = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int activity_news_listheader = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int activity_news_listitem_video = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int ActivityPhoneNews = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int AppPagerActivity = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int custom_actionbar = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int CustomActionBarTitle = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int DashActivity = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int drawer_list_item = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int drawer_list_item_checkable = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int drawer_list_item_header = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int ErrorItem = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int event_item = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int expandablelist_header = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int filter_item_list = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int FlickrFragment = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int fragment_twitter_feed = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int FragmentYouTubeList = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int grid = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int HomeActivity = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int item_list = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int item_list_event = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int item_list_event_details = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int item_list_load_error = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int item_list_loading = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int list_group_news = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int list_item_news = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int list_item_news_error = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int list_item_news_loading = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int ListItemHome = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int LoadErrorMessage = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int LoadingHeaderLayout = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int LoadingItem = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int MultimediaActivity = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int pager_with_drawer = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int row_contact = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int row_loaderror = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int row_progressbar = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int row_timelinestatus = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int SimpleListItemInfoImage = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int VideoItemLayout = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int view_group_item_headline = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int view_startpage_sponsoring = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int view_text_field_item = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int view_text_item_headline = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int view_video_item_loading = 2130903140;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			
			// aapt resource value: 0x7f0b0000
			public const int menu_article = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int menu_drawer = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int menu_drawer_cal = 2131427330;
			
			// aapt resource value: 0x7f0b0003
			public const int menu_share = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int article_activity = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int event_list = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int news = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int share = 2131427335;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f050001
			public const int ApplicationName = 2131034113;
			
			// aapt resource value: 0x7f050000
			public const int Hello = 2131034112;
			
			// aapt resource value: 0x7f050016
			public const int actionbar_apps = 2131034134;
			
			// aapt resource value: 0x7f050013
			public const int actionbar_cal = 2131034131;
			
			// aapt resource value: 0x7f05000f
			public const int actionbar_home = 2131034127;
			
			// aapt resource value: 0x7f050015
			public const int actionbar_imageview = 2131034133;
			
			// aapt resource value: 0x7f050017
			public const int actionbar_info = 2131034135;
			
			// aapt resource value: 0x7f050014
			public const int actionbar_media = 2131034132;
			
			// aapt resource value: 0x7f050010
			public const int actionbar_news = 2131034128;
			
			// aapt resource value: 0x7f050011
			public const int actionbar_news_articles = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int actionbar_twitter = 2131034130;
			
			// aapt resource value: 0x7f050002
			public const int app_name = 2131034114;
			
			// aapt resource value: 0x7f05002a
			public const int cannot_open_appstore = 2131034154;
			
			// aapt resource value: 0x7f050007
			public const int drawer_close = 2131034119;
			
			// aapt resource value: 0x7f050006
			public const int drawer_open = 2131034118;
			
			// aapt resource value: 0x7f050003
			public const int drawer_toggle = 2131034115;
			
			// aapt resource value: 0x7f050028
			public const int enter_fullscreen = 2131034152;
			
			// aapt resource value: 0x7f05002d
			public const int event_detail = 2131034157;
			
			// aapt resource value: 0x7f05002f
			public const int event_headline_city = 2131034159;
			
			// aapt resource value: 0x7f050030
			public const int event_headline_country = 2131034160;
			
			// aapt resource value: 0x7f050033
			public const int event_headline_cycle = 2131034163;
			
			// aapt resource value: 0x7f050031
			public const int event_headline_date = 2131034161;
			
			// aapt resource value: 0x7f050034
			public const int event_headline_host = 2131034164;
			
			// aapt resource value: 0x7f050032
			public const int event_headline_location = 2131034162;
			
			// aapt resource value: 0x7f050035
			public const int event_headline_mail = 2131034165;
			
			// aapt resource value: 0x7f05002c
			public const int event_save = 2131034156;
			
			// aapt resource value: 0x7f05002e
			public const int event_website = 2131034158;
			
			// aapt resource value: 0x7f05001f
			public const int flickr_groupitem_count = 2131034143;
			
			// aapt resource value: 0x7f05002b
			public const int hint_search = 2131034155;
			
			// aapt resource value: 0x7f05000d
			public const int home_apps = 2131034125;
			
			// aapt resource value: 0x7f05000b
			public const int home_cal = 2131034123;
			
			// aapt resource value: 0x7f05000e
			public const int home_info = 2131034126;
			
			// aapt resource value: 0x7f05000c
			public const int home_media = 2131034124;
			
			// aapt resource value: 0x7f050009
			public const int home_news = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int home_twitter = 2131034122;
			
			// aapt resource value: 0x7f050026
			public const int load_error = 2131034150;
			
			// aapt resource value: 0x7f050020
			public const int load_error_video = 2131034144;
			
			// aapt resource value: 0x7f050037
			public const int load_result_for = 2131034167;
			
			// aapt resource value: 0x7f050025
			public const int loading = 2131034149;
			
			// aapt resource value: 0x7f050024
			public const int mail_subject = 2131034148;
			
			// aapt resource value: 0x7f050004
			public const int menu_open_url = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int menu_share = 2131034117;
			
			// aapt resource value: 0x7f050036
			public const int no_result_for = 2131034166;
			
			// aapt resource value: 0x7f050008
			public const int search_toggle = 2131034120;
			
			// aapt resource value: 0x7f050029
			public const int share_dialog_title = 2131034153;
			
			// aapt resource value: 0x7f050022
			public const int tab_contact = 2131034146;
			
			// aapt resource value: 0x7f050019
			public const int tab_flickr = 2131034137;
			
			// aapt resource value: 0x7f050023
			public const int tab_impress = 2131034147;
			
			// aapt resource value: 0x7f050021
			public const int tab_info = 2131034145;
			
			// aapt resource value: 0x7f050018
			public const int tab_youtube = 2131034136;
			
			// aapt resource value: 0x7f050027
			public const int tel_number_title = 2131034151;
			
			// aapt resource value: 0x7f05001c
			public const int youtube_playlist = 2131034140;
			
			// aapt resource value: 0x7f05001b
			public const int youtube_playlists = 2131034139;
			
			// aapt resource value: 0x7f05001a
			public const int youtube_uploads = 2131034138;
			
			// aapt resource value: 0x7f05001e
			public const int youtube_videos = 2131034142;
			
			// aapt resource value: 0x7f05001d
			public const int youtube_visits = 2131034141;
			
			// aapt resource value: 0x7f050038
			public const int app_listloaderror = 2131034168;
			
			// aapt resource value: 0x7f050039
			public const int app_listloading = 2131034169;
			
			// aapt resource value: 0x7f05003a
			public const int articles_headline = 2131034170;
			
			// aapt resource value: 0x7f05003b
			public const int category_items = 2131034171;
			
			// aapt resource value: 0x7f05003c
			public const int initialized_close_description = 2131034172;
			
			// aapt resource value: 0x7f05003d
			public const int initialized_open_close_description = 2131034173;
			
			// aapt resource value: 0x7f05003e
			public const int load_error_tab = 2131034174;
			
			// aapt resource value: 0x7f05003f
			public const int multimedia_actionbar_navigation = 2131034175;
			
			// aapt resource value: 0x7f050040
			public const int multimedia_flickr_header = 2131034176;
			
			// aapt resource value: 0x7f050041
			public const int multimedia_youtube_uploads_header = 2131034177;
			
			// aapt resource value: 0x7f050042
			public const int nav_apps = 2131034178;
			
			// aapt resource value: 0x7f050043
			public const int nav_cal = 2131034179;
			
			// aapt resource value: 0x7f050044
			public const int nav_info = 2131034180;
			
			// aapt resource value: 0x7f050045
			public const int nav_media = 2131034181;
			
			// aapt resource value: 0x7f050046
			public const int nav_news = 2131034182;
			
			// aapt resource value: 0x7f050047
			public const int nav_twitter = 2131034183;
			
			// aapt resource value: 0x7f050048
			public const int news_load_error = 2131034184;
			
			// aapt resource value: 0x7f050049
			public const int news_load_error_try_again = 2131034185;
			
			// aapt resource value: 0x7f05004a
			public const int no_data_available = 2131034186;
			
			// aapt resource value: 0x7f05004b
			public const int no_details_for = 2131034187;
			
			// aapt resource value: 0x7f05004c
			public const int playlist_videos = 2131034188;
			
			// aapt resource value: 0x7f05004d
			public const int progress_loading = 2131034189;
			
			// aapt resource value: 0x7f05004e
			public const int searching_for = 2131034190;
			
			// aapt resource value: 0x7f05004f
			public const int share_extra_subject = 2131034191;
			
			// aapt resource value: 0x7f050050
			public const int str_events = 2131034192;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Style
		{
			
			// aapt resource value: 0x7f0a001b
			public const int ActionBar_Solid_Messe_ffm_grey = 2131361819;
			
			// aapt resource value: 0x7f0a001d
			public const int ActionBar_Transparent_Messe_ffm_grey = 2131361821;
			
			// aapt resource value: 0x7f0a0020
			public const int ActionBarTabStyle_Messe_ffm_grey = 2131361824;
			
			// aapt resource value: 0x7f0a0018
			public const int ContentHeadline = 2131361816;
			
			// aapt resource value: 0x7f0a0017
			public const int ContentText = 2131361815;
			
			// aapt resource value: 0x7f0a0014
			public const int DefaultButton = 2131361812;
			
			// aapt resource value: 0x7f0a001f
			public const int DropDownListView_Messe_ffm_grey = 2131361823;
			
			// aapt resource value: 0x7f0a0021
			public const int DropDownNav_Messe_ffm_grey = 2131361825;
			
			// aapt resource value: 0x7f0a0000
			public const int MainTheme = 2131361792;
			
			// aapt resource value: 0x7f0a0003
			public const int MainTheme_ActionBar_TitleTextStyle = 2131361795;
			
			// aapt resource value: 0x7f0a0002
			public const int MainTheme_ActionBarStyle = 2131361794;
			
			// aapt resource value: 0x7f0a0001
			public const int MainTheme_NoActionbar = 2131361793;
			
			// aapt resource value: 0x7f0a001c
			public const int Messe_ffm_grey_ActionBar_TitleTextStyle = 2131361820;
			
			// aapt resource value: 0x7f0a001e
			public const int PopupMenu_Messe_ffm_grey = 2131361822;
			
			// aapt resource value: 0x7f0a0022
			public const int ProgressBar_Messe_ffm_grey = 2131361826;
			
			// aapt resource value: 0x7f0a0016
			public const int Theme_Dashboard = 2131361814;
			
			// aapt resource value: 0x7f0a0019
			public const int Theme_Messe_ffm_fullscreen = 2131361817;
			
			// aapt resource value: 0x7f0a001a
			public const int Theme_Messe_ffm_grey = 2131361818;
			
			// aapt resource value: 0x7f0a0023
			public const int Theme_Messe_ffm_grey_Widget = 2131361827;
			
			// aapt resource value: 0x7f0a0015
			public const int button_default = 2131361813;
			
			// aapt resource value: 0x7f0a000e
			public const int drawer_item_header = 2131361806;
			
			// aapt resource value: 0x7f0a0012
			public const int image_title = 2131361810;
			
			// aapt resource value: 0x7f0a0010
			public const int list_item_text1 = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public const int list_item_text2 = 2131361809;
			
			// aapt resource value: 0x7f0a0004
			public const int text_actionbar = 2131361796;
			
			// aapt resource value: 0x7f0a0013
			public const int text_button_big = 2131361811;
			
			// aapt resource value: 0x7f0a0006
			public const int text_default = 2131361798;
			
			// aapt resource value: 0x7f0a0008
			public const int text_default_white = 2131361800;
			
			// aapt resource value: 0x7f0a000d
			public const int text_filter_item = 2131361805;
			
			// aapt resource value: 0x7f0a000f
			public const int text_group_header = 2131361807;
			
			// aapt resource value: 0x7f0a000c
			public const int text_home = 2131361804;
			
			// aapt resource value: 0x7f0a000b
			public const int text_large = 2131361803;
			
			// aapt resource value: 0x7f0a0007
			public const int text_medium = 2131361799;
			
			// aapt resource value: 0x7f0a000a
			public const int text_medium_bold = 2131361802;
			
			// aapt resource value: 0x7f0a0009
			public const int text_medium_white = 2131361801;
			
			// aapt resource value: 0x7f0a0005
			public const int text_small = 2131361797;
			
			// aapt resource value: 0x7f0a0024
			public const int Theme_Talvolio_grey = 2131361828;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
	}
}
