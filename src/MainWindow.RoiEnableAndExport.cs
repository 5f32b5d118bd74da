/*
 * Keeps the 32 ROI enable check boxes and the m_rois_enabled bit mask in step, and writes the
 * current setup to a text file. Bit n of the mask belongs to box m_cb_roi_enb_n.
 * SetCheckForEnabledROIs pushes a mask into the boxes, and OnROICheckState reads the boxes back
 * into m_rois_enabled, then redraws and recalculates unless m_skip_handler is set.
 * EnableROICheckBoxes limits which of ROI rows 4–31 can be used for a given ROI count. OnExportINI
 * gets a path from a save dialog and OnOptionsExportToDefaults uses a fixed one, and both pass it
 * to WriteINI, which serializes the sensor, clock and mode settings, the mask and each ROI's
 * coordinates.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using System.Reflection;

namespace PYTHONFrameRateCalculator
{
	public partial class MainWindow : Window
	{

		/// <summary>
		/// Enables or disables the radio button and enable box of ROI rows 4–31 from an ROI count.
		/// Rows 0–3 are never touched, so they stay usable at every count. Only IsEnabled changes:
		/// a disabled box keeps its IsChecked value, and OnROICheckState still reads that value
		/// into the mask.
		/// </summary>
		private void EnableROICheckBoxes( int number )
		{
			// A count of 4 leaves only rows 0–3 usable, so every row from 4 to 31 is disabled.
			if (number == 4) {
				m_rb_roi4.IsEnabled = false;
				m_cb_roi_enb_4.IsEnabled = false;
				m_rb_roi5.IsEnabled = false;
				m_cb_roi_enb_5.IsEnabled = false;
				m_rb_roi6.IsEnabled = false;
				m_cb_roi_enb_6.IsEnabled = false;
				m_rb_roi7.IsEnabled = false;
				m_cb_roi_enb_7.IsEnabled = false;
				m_rb_roi8.IsEnabled = false;
				m_cb_roi_enb_8.IsEnabled = false;
				m_rb_roi9.IsEnabled = false;
				m_cb_roi_enb_9.IsEnabled = false;
				m_rb_roi10.IsEnabled = false;
				m_cb_roi_enb_10.IsEnabled = false;
				m_rb_roi11.IsEnabled = false;
				m_cb_roi_enb_11.IsEnabled = false;
				m_rb_roi12.IsEnabled = false;
				m_cb_roi_enb_12.IsEnabled = false;
				m_rb_roi13.IsEnabled = false;
				m_cb_roi_enb_13.IsEnabled = false;
				m_rb_roi14.IsEnabled = false;
				m_cb_roi_enb_14.IsEnabled = false;
				m_rb_roi15.IsEnabled = false;
				m_cb_roi_enb_15.IsEnabled = false;
				m_rb_roi16.IsEnabled = false;
				m_cb_roi_enb_16.IsEnabled = false;
				m_rb_roi17.IsEnabled = false;
				m_cb_roi_enb_17.IsEnabled = false;
				m_rb_roi18.IsEnabled = false;
				m_cb_roi_enb_18.IsEnabled = false;
				m_rb_roi19.IsEnabled = false;
				m_cb_roi_enb_19.IsEnabled = false;
				m_rb_roi20.IsEnabled = false;
				m_cb_roi_enb_20.IsEnabled = false;
				m_rb_roi21.IsEnabled = false;
				m_cb_roi_enb_21.IsEnabled = false;
				m_rb_roi22.IsEnabled = false;
				m_cb_roi_enb_22.IsEnabled = false;
				m_rb_roi23.IsEnabled = false;
				m_cb_roi_enb_23.IsEnabled = false;
				m_rb_roi24.IsEnabled = false;
				m_cb_roi_enb_24.IsEnabled = false;
				m_rb_roi25.IsEnabled = false;
				m_cb_roi_enb_25.IsEnabled = false;
				m_rb_roi26.IsEnabled = false;
				m_cb_roi_enb_26.IsEnabled = false;
				m_rb_roi27.IsEnabled = false;
				m_cb_roi_enb_27.IsEnabled = false;
				m_rb_roi28.IsEnabled = false;
				m_cb_roi_enb_28.IsEnabled = false;
				m_rb_roi29.IsEnabled = false;
				m_cb_roi_enb_29.IsEnabled = false;
				m_rb_roi30.IsEnabled = false;
				m_cb_roi_enb_30.IsEnabled = false;
				m_rb_roi31.IsEnabled = false;
				m_cb_roi_enb_31.IsEnabled = false;
			}

			// A count of 8 enables rows 4–7 and disables 8–31, giving rows 0–7.
			if (number == 8) {
				m_rb_roi4.IsEnabled = true;
				m_cb_roi_enb_4.IsEnabled = true;
				m_rb_roi5.IsEnabled = true;
				m_cb_roi_enb_5.IsEnabled = true;
				m_rb_roi6.IsEnabled = true;
				m_cb_roi_enb_6.IsEnabled = true;
				m_rb_roi7.IsEnabled = true;
				m_cb_roi_enb_7.IsEnabled = true;
				m_rb_roi8.IsEnabled = false;
				m_cb_roi_enb_8.IsEnabled = false;
				m_rb_roi9.IsEnabled = false;
				m_cb_roi_enb_9.IsEnabled = false;
				m_rb_roi10.IsEnabled = false;
				m_cb_roi_enb_10.IsEnabled = false;
				m_rb_roi11.IsEnabled = false;
				m_cb_roi_enb_11.IsEnabled = false;
				m_rb_roi12.IsEnabled = false;
				m_cb_roi_enb_12.IsEnabled = false;
				m_rb_roi13.IsEnabled = false;
				m_cb_roi_enb_13.IsEnabled = false;
				m_rb_roi14.IsEnabled = false;
				m_cb_roi_enb_14.IsEnabled = false;
				m_rb_roi15.IsEnabled = false;
				m_cb_roi_enb_15.IsEnabled = false;
				m_rb_roi16.IsEnabled = false;
				m_cb_roi_enb_16.IsEnabled = false;
				m_rb_roi17.IsEnabled = false;
				m_cb_roi_enb_17.IsEnabled = false;
				m_rb_roi18.IsEnabled = false;
				m_cb_roi_enb_18.IsEnabled = false;
				m_rb_roi19.IsEnabled = false;
				m_cb_roi_enb_19.IsEnabled = false;
				m_rb_roi20.IsEnabled = false;
				m_cb_roi_enb_20.IsEnabled = false;
				m_rb_roi21.IsEnabled = false;
				m_cb_roi_enb_21.IsEnabled = false;
				m_rb_roi22.IsEnabled = false;
				m_cb_roi_enb_22.IsEnabled = false;
				m_rb_roi23.IsEnabled = false;
				m_cb_roi_enb_23.IsEnabled = false;
				m_rb_roi24.IsEnabled = false;
				m_cb_roi_enb_24.IsEnabled = false;
				m_rb_roi25.IsEnabled = false;
				m_cb_roi_enb_25.IsEnabled = false;
				m_rb_roi26.IsEnabled = false;
				m_cb_roi_enb_26.IsEnabled = false;
				m_rb_roi27.IsEnabled = false;
				m_cb_roi_enb_27.IsEnabled = false;
				m_rb_roi28.IsEnabled = false;
				m_cb_roi_enb_28.IsEnabled = false;
				m_rb_roi29.IsEnabled = false;
				m_cb_roi_enb_29.IsEnabled = false;
				m_rb_roi30.IsEnabled = false;
				m_cb_roi_enb_30.IsEnabled = false;
				m_rb_roi31.IsEnabled = false;
				m_cb_roi_enb_31.IsEnabled = false;
			}

			// A count of 16 enables rows 4–15 and disables 16–31, giving rows 0–15.
			if (number == 16) {
				m_rb_roi4.IsEnabled = true;
				m_cb_roi_enb_4.IsEnabled = true;
				m_rb_roi5.IsEnabled = true;
				m_cb_roi_enb_5.IsEnabled = true;
				m_rb_roi6.IsEnabled = true;
				m_cb_roi_enb_6.IsEnabled = true;
				m_rb_roi7.IsEnabled = true;
				m_cb_roi_enb_7.IsEnabled = true;
				m_rb_roi8.IsEnabled = true;
				m_cb_roi_enb_8.IsEnabled = true;
				m_rb_roi9.IsEnabled = true;
				m_cb_roi_enb_9.IsEnabled = true;
				m_rb_roi10.IsEnabled = true;
				m_cb_roi_enb_10.IsEnabled = true;
				m_rb_roi11.IsEnabled = true;
				m_cb_roi_enb_11.IsEnabled = true;
				m_rb_roi12.IsEnabled = true;
				m_cb_roi_enb_12.IsEnabled = true;
				m_rb_roi13.IsEnabled = true;
				m_cb_roi_enb_13.IsEnabled = true;
				m_rb_roi14.IsEnabled = true;
				m_cb_roi_enb_14.IsEnabled = true;
				m_rb_roi15.IsEnabled = true;
				m_cb_roi_enb_15.IsEnabled = true;
				m_rb_roi16.IsEnabled = false;
				m_cb_roi_enb_16.IsEnabled = false;
				m_rb_roi17.IsEnabled = false;
				m_cb_roi_enb_17.IsEnabled = false;
				m_rb_roi18.IsEnabled = false;
				m_cb_roi_enb_18.IsEnabled = false;
				m_rb_roi19.IsEnabled = false;
				m_cb_roi_enb_19.IsEnabled = false;
				m_rb_roi20.IsEnabled = false;
				m_cb_roi_enb_20.IsEnabled = false;
				m_rb_roi21.IsEnabled = false;
				m_cb_roi_enb_21.IsEnabled = false;
				m_rb_roi22.IsEnabled = false;
				m_cb_roi_enb_22.IsEnabled = false;
				m_rb_roi23.IsEnabled = false;
				m_cb_roi_enb_23.IsEnabled = false;
				m_rb_roi24.IsEnabled = false;
				m_cb_roi_enb_24.IsEnabled = false;
				m_rb_roi25.IsEnabled = false;
				m_cb_roi_enb_25.IsEnabled = false;
				m_rb_roi26.IsEnabled = false;
				m_cb_roi_enb_26.IsEnabled = false;
				m_rb_roi27.IsEnabled = false;
				m_cb_roi_enb_27.IsEnabled = false;
				m_rb_roi28.IsEnabled = false;
				m_cb_roi_enb_28.IsEnabled = false;
				m_rb_roi29.IsEnabled = false;
				m_cb_roi_enb_29.IsEnabled = false;
				m_rb_roi30.IsEnabled = false;
				m_cb_roi_enb_30.IsEnabled = false;
				m_rb_roi31.IsEnabled = false;
				m_cb_roi_enb_31.IsEnabled = false;
			}

			// Any other value, including 32, 0 or a negative number, falls through to here and
			// enables all rows 4–31. Exactly one of the four blocks runs for any input.
			if (number != 4 && number != 8 && number != 16) {
				m_rb_roi4.IsEnabled = true;
				m_cb_roi_enb_4.IsEnabled = true;
				m_rb_roi5.IsEnabled = true;
				m_cb_roi_enb_5.IsEnabled = true;
				m_rb_roi6.IsEnabled = true;
				m_cb_roi_enb_6.IsEnabled = true;
				m_rb_roi7.IsEnabled = true;
				m_cb_roi_enb_7.IsEnabled = true;
				m_rb_roi8.IsEnabled = true;
				m_cb_roi_enb_8.IsEnabled = true;
				m_rb_roi9.IsEnabled = true;
				m_cb_roi_enb_9.IsEnabled = true;
				m_rb_roi10.IsEnabled = true;
				m_cb_roi_enb_10.IsEnabled = true;
				m_rb_roi11.IsEnabled = true;
				m_cb_roi_enb_11.IsEnabled = true;
				m_rb_roi12.IsEnabled = true;
				m_cb_roi_enb_12.IsEnabled = true;
				m_rb_roi13.IsEnabled = true;
				m_cb_roi_enb_13.IsEnabled = true;
				m_rb_roi14.IsEnabled = true;
				m_cb_roi_enb_14.IsEnabled = true;
				m_rb_roi15.IsEnabled = true;
				m_cb_roi_enb_15.IsEnabled = true;
				m_rb_roi16.IsEnabled = true;
				m_cb_roi_enb_16.IsEnabled = true;
				m_rb_roi17.IsEnabled = true;
				m_cb_roi_enb_17.IsEnabled = true;
				m_rb_roi18.IsEnabled = true;
				m_cb_roi_enb_18.IsEnabled = true;
				m_rb_roi19.IsEnabled = true;
				m_cb_roi_enb_19.IsEnabled = true;
				m_rb_roi20.IsEnabled = true;
				m_cb_roi_enb_20.IsEnabled = true;
				m_rb_roi21.IsEnabled = true;
				m_cb_roi_enb_21.IsEnabled = true;
				m_rb_roi22.IsEnabled = true;
				m_cb_roi_enb_22.IsEnabled = true;
				m_rb_roi23.IsEnabled = true;
				m_cb_roi_enb_23.IsEnabled = true;
				m_rb_roi24.IsEnabled = true;
				m_cb_roi_enb_24.IsEnabled = true;
				m_rb_roi25.IsEnabled = true;
				m_cb_roi_enb_25.IsEnabled = true;
				m_rb_roi26.IsEnabled = true;
				m_cb_roi_enb_26.IsEnabled = true;
				m_rb_roi27.IsEnabled = true;
				m_cb_roi_enb_27.IsEnabled = true;
				m_rb_roi28.IsEnabled = true;
				m_cb_roi_enb_28.IsEnabled = true;
				m_rb_roi29.IsEnabled = true;
				m_cb_roi_enb_29.IsEnabled = true;
				m_rb_roi30.IsEnabled = true;
				m_cb_roi_enb_30.IsEnabled = true;
				m_rb_roi31.IsEnabled = true;
				m_cb_roi_enb_31.IsEnabled = true;
			}
		}

		/// <summary>
		/// Sets each enable box's check from one bit of mask, where bit n drives m_cb_roi_enb_n.
		/// For example, mask 0x13 (binary 10011) checks boxes 0, 1 and 4 and unchecks all the
		/// others. Every box is written, so the boxes end up matching the mask exactly, whether or
		/// not a box is enabled.
		/// </summary>
		private void SetCheckForEnabledROIs (UInt32 mask)
		{
			// Bit 0 needs no shift because the masked value is already 0 or 1. Each later test
			// masks bit n and then shifts it down by n, so that the result compares against 1.
			if ((mask & 0x01) == 0x01) {				m_cb_roi_enb_0.IsChecked = true;			}
			else {				m_cb_roi_enb_0.IsChecked = false;			}

			if ((mask & 0x02)>>1 == 0x01) {				m_cb_roi_enb_1.IsChecked = true;			}
			else {				m_cb_roi_enb_1.IsChecked = false;			}

			if ((mask & 0x04)>>2 == 0x01) {				m_cb_roi_enb_2.IsChecked = true;			}
			else {				m_cb_roi_enb_2.IsChecked = false;			}

			if ((mask & 0x08)>>3 == 0x01) {				m_cb_roi_enb_3.IsChecked = true;			}
			else {				m_cb_roi_enb_3.IsChecked = false;			}

			if ((mask & 0x10)>>4 == 0x01) {				m_cb_roi_enb_4.IsChecked = true;			}
			else {				m_cb_roi_enb_4.IsChecked = false;			}

			if ((mask & 0x20)>>5 == 0x01) {				m_cb_roi_enb_5.IsChecked = true;			}
			else {				m_cb_roi_enb_5.IsChecked = false;			}

			if ((mask & 0x40)>>6 == 0x01) {				m_cb_roi_enb_6.IsChecked = true;			}
			else {				m_cb_roi_enb_6.IsChecked = false;			}

			if ((mask & 0x80)>>7 == 0x01) {				m_cb_roi_enb_7.IsChecked = true;			}
			else {				m_cb_roi_enb_7.IsChecked = false;			}

			if ((mask & 0x100)>>8 == 0x01) {				m_cb_roi_enb_8.IsChecked = true;			}
			else {				m_cb_roi_enb_8.IsChecked = false;			}

			if ((mask & 0x200)>>9 == 0x01) {				m_cb_roi_enb_9.IsChecked = true;			}
			else {				m_cb_roi_enb_9.IsChecked = false;			}

			if ((mask & 0x400)>>10 == 0x01) {				m_cb_roi_enb_10.IsChecked = true;			}
			else {				m_cb_roi_enb_10.IsChecked = false;			}

			if ((mask & 0x800)>>11 == 0x01) {				m_cb_roi_enb_11.IsChecked = true;			}
			else {				m_cb_roi_enb_11.IsChecked = false;			}

			if ((mask & 0x1000)>>12 == 0x01) {				m_cb_roi_enb_12.IsChecked = true;			}
			else {				m_cb_roi_enb_12.IsChecked = false;			}

			if ((mask & 0x2000)>>13 == 0x01) {				m_cb_roi_enb_13.IsChecked = true;			}
			else {				m_cb_roi_enb_13.IsChecked = false;			}

			if ((mask & 0x4000)>>14 == 0x01) {				m_cb_roi_enb_14.IsChecked = true;			}
			else {				m_cb_roi_enb_14.IsChecked = false;			}

			if ((mask & 0x8000)>>15 == 0x01) {				m_cb_roi_enb_15.IsChecked = true;			}
			else {				m_cb_roi_enb_15.IsChecked = false;			}

			if ((mask & 0x10000)>>16 == 0x01) {				m_cb_roi_enb_16.IsChecked = true;			}
			else {				m_cb_roi_enb_16.IsChecked = false;			}

			if ((mask & 0x20000)>>17 == 0x01) {				m_cb_roi_enb_17.IsChecked = true;			}
			else {				m_cb_roi_enb_17.IsChecked = false;			}

			if ((mask & 0x40000)>>18 == 0x01) {				m_cb_roi_enb_18.IsChecked = true;			}
			else {				m_cb_roi_enb_18.IsChecked = false;			}

			if ((mask & 0x80000)>>19 == 0x01) {				m_cb_roi_enb_19.IsChecked = true;			}
			else {				m_cb_roi_enb_19.IsChecked = false;			}

			if ((mask & 0x100000)>>20 == 0x01) {				m_cb_roi_enb_20.IsChecked = true;			}
			else {				m_cb_roi_enb_20.IsChecked = false;			}

			if ((mask & 0x200000)>>21 == 0x01) {				m_cb_roi_enb_21.IsChecked = true;			}
			else {				m_cb_roi_enb_21.IsChecked = false;			}

			if ((mask & 0x400000)>>22 == 0x01) {				m_cb_roi_enb_22.IsChecked = true;			}
			else {				m_cb_roi_enb_22.IsChecked = false;			}

			if ((mask & 0x800000)>>23 == 0x01) {				m_cb_roi_enb_23.IsChecked = true;			}
			else {				m_cb_roi_enb_23.IsChecked = false;			}

			if ((mask & 0x1000000)>>24 == 0x01) {				m_cb_roi_enb_24.IsChecked = true;			}
			else {				m_cb_roi_enb_24.IsChecked = false;			}

			if ((mask & 0x2000000)>>25 == 0x01) {				m_cb_roi_enb_25.IsChecked = true;			}
			else {				m_cb_roi_enb_25.IsChecked = false;			}

			if ((mask & 0x4000000)>>26 == 0x01) {				m_cb_roi_enb_26.IsChecked = true;			}
			else {				m_cb_roi_enb_26.IsChecked = false;			}

			if ((mask & 0x8000000)>>27 == 0x01) {				m_cb_roi_enb_27.IsChecked = true;			}
			else {				m_cb_roi_enb_27.IsChecked = false;			}

			if ((mask & 0x10000000)>>28 == 0x01) {				m_cb_roi_enb_28.IsChecked = true;			}
			else {				m_cb_roi_enb_28.IsChecked = false;			}

			if ((mask & 0x20000000)>>29 == 0x01) {				m_cb_roi_enb_29.IsChecked = true;			}
			else {				m_cb_roi_enb_29.IsChecked = false;			}

			if ((mask & 0x40000000)>>30 == 0x01) {				m_cb_roi_enb_30.IsChecked = true;			}
			else {				m_cb_roi_enb_30.IsChecked = false;			}

			// The literal 0x80000000 is a uint in C#, so with the UInt32 mask the AND and the
			// shift stay unsigned, and bit 31 shifts down to exactly 1.
			if ((mask & 0x80000000)>>31 == 0x01) {				m_cb_roi_enb_31.IsChecked = true;			}
			else {				m_cb_roi_enb_31.IsChecked = false;			}
		}

		/// <summary>
		/// Rebuilds m_rois_enabled from scratch out of the 32 enable boxes, setting bit n when box
		/// n is checked. For example, boxes 0 and 2 checked with all others clear give 0x05. This
		/// is the reverse of SetCheckForEnabledROIs, so passing the result back to that method
		/// reproduces the same checks.
		/// </summary>
		private void OnROICheckState(object sender, RoutedEventArgs e) 
		{
			// The mask is cleared before the ORs, so a box that has been unchecked drops its bit
			// and no bits remain from an earlier call.
			m_rois_enabled = 0;

			// IsChecked is a nullable bool in WPF. Comparing with true therefore treats both
			// unchecked and indeterminate (null) as off.
			if (m_cb_roi_enb_0.IsChecked == true) 			{ m_rois_enabled |= 0x01; } 
			if (m_cb_roi_enb_1.IsChecked == true) 			{ m_rois_enabled |= 0x02; } 
			if (m_cb_roi_enb_2.IsChecked == true) 			{ m_rois_enabled |= 0x04; } 
			if (m_cb_roi_enb_3.IsChecked == true) 			{ m_rois_enabled |= 0x08; } 
			if (m_cb_roi_enb_4.IsChecked == true) 			{ m_rois_enabled |= 0x10; } 
			if (m_cb_roi_enb_5.IsChecked == true) 			{ m_rois_enabled |= 0x20; } 
			if (m_cb_roi_enb_6.IsChecked == true) 			{ m_rois_enabled |= 0x40; } 
			if (m_cb_roi_enb_7.IsChecked == true) 			{ m_rois_enabled |= 0x80; } 
			if (m_cb_roi_enb_8.IsChecked == true) 			{ m_rois_enabled |= 0x100; } 
			if (m_cb_roi_enb_9.IsChecked == true) 			{ m_rois_enabled |= 0x200; } 
			if (m_cb_roi_enb_10.IsChecked == true) 			{ m_rois_enabled |= 0x400; } 
			if (m_cb_roi_enb_11.IsChecked == true) 			{ m_rois_enabled |= 0x800; } 
			if (m_cb_roi_enb_12.IsChecked == true) 			{ m_rois_enabled |= 0x1000; } 
			if (m_cb_roi_enb_13.IsChecked == true) 			{ m_rois_enabled |= 0x2000; } 
			if (m_cb_roi_enb_14.IsChecked == true) 			{ m_rois_enabled |= 0x4000; } 
			if (m_cb_roi_enb_15.IsChecked == true) 			{ m_rois_enabled |= 0x8000; } 
			if (m_cb_roi_enb_16.IsChecked == true) 			{ m_rois_enabled |= 0x10000; } 
			if (m_cb_roi_enb_17.IsChecked == true) 			{ m_rois_enabled |= 0x20000; } 
			if (m_cb_roi_enb_18.IsChecked == true) 			{ m_rois_enabled |= 0x40000; } 
			if (m_cb_roi_enb_19.IsChecked == true) 			{ m_rois_enabled |= 0x80000; } 
			if (m_cb_roi_enb_20.IsChecked == true) 			{ m_rois_enabled |= 0x100000; } 
			if (m_cb_roi_enb_21.IsChecked == true) 			{ m_rois_enabled |= 0x200000; } 
			if (m_cb_roi_enb_22.IsChecked == true) 			{ m_rois_enabled |= 0x400000; } 
			if (m_cb_roi_enb_23.IsChecked == true) 			{ m_rois_enabled |= 0x800000; } 
			if (m_cb_roi_enb_24.IsChecked == true) 			{ m_rois_enabled |= 0x1000000; } 
			if (m_cb_roi_enb_25.IsChecked == true) 			{ m_rois_enabled |= 0x2000000; } 
			if (m_cb_roi_enb_26.IsChecked == true) 			{ m_rois_enabled |= 0x4000000; } 
			if (m_cb_roi_enb_27.IsChecked == true) 			{ m_rois_enabled |= 0x8000000; } 
			if (m_cb_roi_enb_28.IsChecked == true) 			{ m_rois_enabled |= 0x10000000; } 
			if (m_cb_roi_enb_29.IsChecked == true) 			{ m_rois_enabled |= 0x20000000; } 
			if (m_cb_roi_enb_30.IsChecked == true) 			{ m_rois_enabled |= 0x40000000; } 
			if (m_cb_roi_enb_31.IsChecked == true) 			{ m_rois_enabled |= 0x80000000; } 

			// The mask is rebuilt before this test. When m_skip_handler is true, m_rois_enabled
			// still follows the boxes, and only the redraw and the recalculation are skipped.
			if (m_skip_handler == true) {				return;			}

			// With the new mask in place, the enabled ROIs are drawn first and then Calculate
			// runs.
			DrawRoisEnabled ();
			Calculate ();
		}

		/// <summary>
		/// Asks for a file and writes the current setup to it. Nothing is written if the dialog is
		/// cancelled.
		/// </summary>
		private void OnExportINI(object sender, RoutedEventArgs e)
		{
			string fname;
			int i;
			string location;

			// Builds the dialog's starting folder from the path of the running program's entry
			// assembly.
			location = Assembly.GetEntryAssembly ().Location;

			// Cuts the path at the last "bin" and appends "INI". For example,
			// C:\App\bin\Debug\PFC.exe becomes C:\App\ and then C:\App\INI.
			if (location.Contains ("bin")) {
				i = location.LastIndexOf ("bin");
				location = location.Remove (i);
				location += "INI";
			} else {
				// Without "bin", the path is cut at the last backslash, which drops the file name.
				// For example, C:\App\PFC.exe becomes C:\App and then C:\App\INI.
				i = location.LastIndexOf ('\\');
				location = location.Remove (i);
				location += "\\INI";
			}
			SaveFileDialog dlg = new SaveFileDialog ();
			dlg.Filter = "PFC INI File (*.ini)|*.ini";
			dlg.Title = "Save Current Setup To PFC INI file";
			dlg.InitialDirectory = location;

			// ShowDialog returns a nullable bool, so both false and null count as cancel and
			// return before anything is written.
			if (dlg.ShowDialog () == true) {
				fname = dlg.FileName;
			} else {
				return;
			}

			// Only a path the user has confirmed reaches the writer. Any overwrite prompt belongs
			// to the dialog itself.
			WriteINI (fname);
		}

		/// <summary>
		/// Writes the current setup as "KEY value" lines to fname. Save Configuration and Export
		/// Settings to defaults.txt both write through here.
		/// </summary>
		private void WriteINI (string fname)
		{
			StreamWriter stream;
			string output_string;
			int i;
			int num_rois;

			// File.CreateText creates the file, or truncates it if it already exists, so any
			// earlier content at fname is lost once this line runs.
			stream = File.CreateText (fname);

			// Writes one SENSOR line per listed model. A model with no case here writes no SENSOR
			// line at all, and the rest of the file is still written.
			switch (m_sensor_model) {
			case PythonSensorType.SENSOR_PYTHON_0300:
				stream.WriteLine ("SENSOR PYTHON_300");
				break;
			case PythonSensorType.SENSOR_PYTHON_0500:
				stream.WriteLine ("SENSOR PYTHON_500");
				break;
			case PythonSensorType.SENSOR_PYTHON_1300:
				stream.WriteLine ("SENSOR PYTHON_1300");
				break;
			case PythonSensorType.SENSOR_PYTHON_2000:
				stream.WriteLine ("SENSOR PYTHON_2000");
				break;
			case PythonSensorType.SENSOR_PYTHON_5000:
				stream.WriteLine ("SENSOR PYTHON_5000");
				break;
			case PythonSensorType.SENSOR_PYTHON_10K:
				stream.WriteLine ("SENSOR PYTHON_10K");
				break;
			case PythonSensorType.SENSOR_PYTHON_12K:
				stream.WriteLine ("SENSOR PYTHON_12K");
				break;
			case PythonSensorType.SENSOR_PYTHON_16K:
				stream.WriteLine ("SENSOR PYTHON_16K");
				break;
			case PythonSensorType.SENSOR_PYTHON_25K:
				stream.WriteLine ("SENSOR PYTHON_25K");
				break;
			case PythonSensorType.SENSOR_PYTHON_480:
				stream.WriteLine ("SENSOR PYTHON_480");
				break;
			}
			// The master clock is written with four decimals, so 72 becomes "72.0000". ToString
			// uses the current culture's decimal separator.
			output_string = "MASTER_CLK " + m_master_clk_freq_mhz.ToString ("F4");
			stream.WriteLine (output_string);

			// The flag is stored as 1 or 0 instead of True or False.
			if (m_use_eval_kit_clk == true) {
				output_string = "USE_EVAL_CLK 1";
			} else {
				output_string = "USE_EVAL_CLK 0";
			}
			stream.WriteLine (output_string);

			output_string = "MUX_MODE " + m_mux_mode.ToString ();
			stream.WriteLine (output_string);

			// MULT_TIMER, XSM_DELAY and FR_LENGTH copy the raw text of their text boxes unchanged.
			// Whatever the user has typed there, even if it is empty or not a number, goes into
			// the file.
			output_string = "MULT_TIMER " + m_tb_mult_timer_setting.Text;
			stream.WriteLine (output_string);

			// The mask is written as uppercase hex with no padding after a literal "0x" prefix.
			// For example, 0x13 is written as "0x13" and an empty mask as "0x0".
			output_string = "ROIS_ENABLED_BITFIELD 0x" + m_rois_enabled.ToString("X");
			stream.WriteLine (output_string);

			output_string = "BLACK_LINES " + m_black_lines.ToString ();
			stream.WriteLine (output_string);

			output_string = "XSM_DELAY " + m_tb_xsm_delay.Text;
			stream.WriteLine (output_string);


			// Any mode other than NROT is written as ZROT.
			if (m_rot_mode == RotMode.NROT) {
				output_string = "ROT_MODE NROT";
			} else {
				output_string = "ROT_MODE ZROT";
			}
			stream.WriteLine (output_string);

			output_string = "FR_LENGTH " + m_tb_fr_length.Text;
			stream.WriteLine (output_string);

			// The number of ROI lines comes from the current sensor's entry in m_sensor_info.
			// m_roi_config_info must therefore hold at least num_rois entries.
			num_rois = m_sensor_info [(int)m_sensor_model].num_rois;

			for (i=0; i<num_rois; i++) {
				// Each line has the form "ROI index xstart xend ystart yend" and ends with a space
				// after yend. For example, ROI 2 spanning x 0–639 and y 0–479 is written as "ROI 2
				// 0 639 0 479 ".
				output_string = "ROI " + i.ToString () + " ";
				output_string += m_roi_config_info [i].xstart.ToString () + " ";
				output_string += m_roi_config_info [i].xend.ToString () + " ";
				output_string += m_roi_config_info [i].ystart.ToString () + " ";
				output_string += m_roi_config_info [i].yend.ToString () + " ";
				stream.WriteLine (output_string);
			}


			// Closing the writer flushes the buffered lines to disk. Nothing is guaranteed to be
			// in the file before this line runs.
			stream.Close ();

			// The status text is set only after the file has been closed, so it appears only when
			// every write has returned.
			m_tb_program_info.Text = "Setup successfully written to INI file";
		}

		/// <summary>
		/// Writes the current setup in the Save Configuration format to defaults.txt in the
		/// program's own folder.
		/// </summary>
		private void OnOptionsExportToDefaults(object sender, RoutedEventArgs e)
		{
			// Writes to defaults.txt in the folder that holds the entry assembly itself, not the
			// INI folder that OnExportINI computes. There is no dialog, and any existing
			// defaults.txt is replaced.
			WriteINI (Path.Combine (Path.GetDirectoryName (Assembly.GetEntryAssembly ().Location), "defaults.txt"));
		}
	}
}
