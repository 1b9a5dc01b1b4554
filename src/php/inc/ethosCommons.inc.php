<?php
// Export settings shared by the pages, filled in by the exporter.
include __DIR__ . '/_sql.inc.php';
include __DIR__ . '/utils.inc.php';

$albumOrder = orderBy(array('%ALBUM_SORT_CRITERION1' => '%ALBUM_SORT_ORDER1', '%ALBUM_SORT_CRITERION2' => '%ALBUM_SORT_ORDER2'));
$trackOrder = orderBy(array('%TRACK_SORT_CRITERION1' => '%TRACK_SORT_ORDER1', '%TRACK_SORT_CRITERION2' => '%TRACK_SORT_ORDER2'));
$imageExt = '%IMAGE_EXT';
$useCat = %USECAT;
