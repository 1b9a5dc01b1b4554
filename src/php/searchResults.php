<?php
include 'inc/ethosCommons.inc.php';
$search = '%' . (isset($_GET['search']) ? $_GET['search'] : '') . '%';
$sepFirst = '<TH>';
$sepLast = '</TH>';
echo "<TABLE>\n<TR><TH></TH>%ALBUM_FIELDS</TR>\n";
$sepFirst = '<TD>';
$sepLast = '</TD>';
foreach (rows("SELECT * FROM eth_albums WHERE Artist LIKE ? ORDER BY $albumOrder", array($search)) as $entity)
	echo "<TR CLASS=\"" . catClass($entity) . "\"><TD><A HREF=\"album.php?id=$entity->ID\">" . cover($entity->ID) . "&gt;</A></TD>%ALBUM_ATTRIBUTES</TR>\n";
$sepFirst = '<TH>';
$sepLast = '</TH>';
echo "</TABLE><BR/>\n<TABLE>\n<TR><TH></TH>%TRACK_FIELDS</TR>\n";
foreach (rows("SELECT * FROM eth_tracks WHERE Artist LIKE ? ORDER BY $trackOrder", array($search)) as $entity)
	echo "<TR><TD><A HREF=\"album.php?id=$entity->ALBUM_ID\">&gt;</A></TD>%TRACK_ATTRIBUTES</TR>\n";
echo "</TABLE>\n";
?>
