<?php
// Connection to the catalog database, filled in by the exporter.
$db = new PDO('mysql:host=%HOSTNAME;dbname=%BASENAME;charset=utf8', '%USERNAME', '%PASSWORD');
