<?php
include 'inc/ethosCommons.inc.php';
$sepFirst = '<TH>';
$sepLast = '</TH>';
echo "<TABLE>\n<TR><TH></TH>%ALBUM_FIELDS</TR>\n";
$sepFirst = '<TD>';
$sepLast = '</TD>';
$lastMark = '';
foreach (rows("SELECT * FROM eth_albums ORDER BY $albumOrder") as $album)
{
	// Anchor for the index marks, as the index bar writes them: when sorted by album or artist, the first
	// letter ('n' for an empty value, '#' for a non-letter, 'Other' for a non-occidental letter), else the value.
	$mark = strtoupper(trim($album->{'%ALBUM_SORT_CRITERION1'}));
	if ('%ALBUM_SORT_CRITERION1' == 'Album' || '%ALBUM_SORT_CRITERION1' == 'Artist')
	{
		$mark = ($mark == '') ? 'n' : mb_convert_case(mb_substr($mark, 0, 1), MB_CASE_UPPER_SIMPLE);
		if (!preg_match('/^\p{L}$/u', $mark))
			$mark = '#';
		elseif (!preg_match('/^[A-Z]/i', Normalizer::normalize($mark, Normalizer::FORM_D)))
			$mark = 'Other';
	}
	$anchor = ($mark != $lastMark) ? "<A NAME=\"$mark\"></A>" : '';
	$lastMark = $mark;
	echo "<TR CLASS=\"" . catClass($album) . "\"><TD>$anchor<A HREF=\"album.php?id=$album->ID\">" . cover($album->ID) . "&gt;</A></TD>%ALBUM_ATTRIBUTES</TR>\n";
}
echo "</TABLE>\n";
?>
